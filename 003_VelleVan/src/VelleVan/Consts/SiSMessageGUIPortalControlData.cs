using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Creates, updates or deletes a portal client; m_isRequestToDelete only asks whether it can be deleted.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalControlData : SiSPortalItemInfoBase
    {
        public SiSPortalComConfigInfo m_infoConfig;
        public SiSPortalComConfigGuiInfo m_infoConfigGui;
        public SiSPortalComLoginGuiInfo m_infoLoginGui;
        public SiSPortalComProductInfo m_infoProduct;
        public bool m_isRequestToDelete;
    }
}
