using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Enables a level-1 workflow element (a tab) and sets its tooltip.
    /// </summary>
    [Serializable]
    public class SWorkflowMessageMapLevel1Data : SiSItemInfoBase
    {
        public EWorkflowMessageMapLevel1 eElement;
        public bool bEnableWindow;
        public SiEDisabledToolTip eTooltip;
    }
}
