/*
 * Product name and version, held by SiSPortalComReceiveOrder.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComProductInfo
    {
        public string m_sProduct;
        public string m_sVersion;
    }
}
