/*
 * Full display record for one restoration element in a selector list, on the shared list item
 * base: identity (element, bridge and blank IDs, tooth numbers), type, design mode and layer
 * state, material and milling device, drill parameters and several nullable flags. Nested lists
 * such as m_layers stay null until filled.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationElementSelectorInfo : SiSListItemInfoBase
    {
        public EBlankType m_eBlankType;
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public SiERestorationElementLayer m_eElementLayer;
        public SiEDockBarElementStatus m_eElementStatus;
        public SiEExtendedDockBarTransformation m_eExtendedDockBarTransformation;
        public SiEMultiBlockAdapterPosition m_eItemPos;
        public SiEJawInfo m_eJawInfo;
        public SiERestorationMode m_eRestorationMode;
        public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignModeCombination;
        public SiESelectionLevel m_eSelectionLevel;
        public SiETooltipDetails m_eTooltipDetails;
        public SiEToothBurStatus m_eToothBurStatus;
        public EInterfaceRestorationType m_eType;
        public int m_iCurrentLayer;
        /// <summary>
        /// These nullable flags keep three states, so an unset null can be told apart from false.
        /// </summary>
        public bool? m_isBridgeSelected;
        public bool? m_isDenied;
        public bool? m_isLocked;
        public bool? m_isMultilayer;
        public List<SiSLayerInfo> m_layers;
        /// <summary>
        /// Tooth numbers here are int, while SiSRestorationElement and
        /// SiSRestorationElementSelectionInfo use uint, so values pass between them only by a cast.
        /// </summary>
        public int m_nLastBridgeToothNumber;
        public int m_nToothNumber;
        public string m_sBlankID;
        public string m_sBridgeID;
        public string m_sDescription;
        /// <summary>
        /// Drill bushing measures are carried as strings, so any unit or number format is left to
        /// sender and receiver.
        /// </summary>
        public string m_sDrillParameterBushingDiameter;
        public string m_sDrillParameterBushingHeight;
        public string m_sDrillParameterBushingHoleThickness;
        public string m_sDrillParameterName;
        public string m_sMaterialCompany;
        public string m_sMaterialName;
        public string m_sMaterialType;
        public string m_sMillingDeviceName;
        public string m_sMoldDescription;
        public string m_sRestorationElementID;
        public string m_sToothLine;
        public uint m_uiMillingDeviceSerialNumber;
    }
}
