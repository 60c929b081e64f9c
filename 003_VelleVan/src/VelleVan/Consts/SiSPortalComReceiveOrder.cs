/*
 * Request to receive a portal order: the request kind plus config, file and product info objects,
 * each created when a new object is built.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComReceiveOrder : SiSPortalItemInfoBase
    {
        public SiEPortalReceiveOrderRequest m_eOrderRequest;
        public SiSPortalComConfigInfo m_infoConfig = new SiSPortalComConfigInfo();
        public SiSPortalComFileInfo m_infoFile = new SiSPortalComFileInfo();
        public SiSPortalComProductInfo m_infoProduct = new SiSPortalComProductInfo();
    }
}
