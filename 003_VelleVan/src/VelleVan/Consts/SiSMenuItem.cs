/*
 * One step of a menu, the element type of SiSMessageGUIMenuData.items: its function and label,
 * state bar visibility, progress hint and icon, a time as minutes and seconds, string, extra
 * string and double data, and nullable flags for confirm buttons, done, optional, collapsed text,
 * heating and sub-step state. It nests, since m_aSubSteps holds further SiSMenuItem.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMenuItem : SiSListItemInfoBase
    {
        public bool canOptionalsCollapse;
        public double dData;
        public SiEMenuItemFunction eMenuItemFunction;
        /// <summary>
        /// The label uses the same enum as the function, so any function value can also serve as a
        /// label.
        /// </summary>
        public SiEMenuItemFunction eMenuItemLabel;
        public SiEMenuItemStatebarVisibility eStatebarVisibility;
        public bool? isConfirmCancelEnabled;
        public bool? isConfirmOkEnabled;
        public bool? isConfirmVisible;
        public bool? isDone;
        public bool? isOptional;
        public bool? isTextCollapsed;
        /// <summary>
        /// Recursive: each sub-step can hold its own sub-steps, so code walking the steps must
        /// handle any depth and a null list.
        /// </summary>
        public List<SiSMenuItem> m_aSubSteps;
        public SiEMenuItemStatebarHintIcon m_eProgressHintIconKey;
        public SiEMenuItemStatebarHint m_eProgressHintKey;
        public int m_iMinute;
        public int m_iSecond;
        public bool? m_tsHasExternalInfos;
        public bool? m_tsIsConfirmationButtonWithHint;
        public bool? m_tsIsControlledFeatureHintEnabled;
        public bool? m_tsIsDoubleClickMode;
        public bool? m_tsIsHeating;
        public bool? m_tsIsProgressHintVisible;
        public bool? m_tsIsSubStep;
        public bool? m_tsShowSubSteps;
        public string sData;
        public string sExtraData;
    }
}
