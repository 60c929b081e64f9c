using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// An order received from the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalReceiveOrderData : SiSPortalItemInfoBase
    {
        public SiEPortalReceiveOrderEvent m_ePortalReceiveOrderEvent;
        public string m_sOrdernumber;
        public string m_sFileName;
    }
}
