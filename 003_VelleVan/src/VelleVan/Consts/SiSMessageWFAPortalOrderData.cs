using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Answer to an order.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalOrderData : SiSPortalItemInfoBase
    {
        public SiEPortalOrderEvent m_ePortalOrderEvent;
    }
}
