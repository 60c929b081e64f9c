/*
 * Pairs a bridge id with a nullable expanded state for a dock item.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDockItemStateInfo
    {
        public string m_sBridgeID;
        public bool? m_isExpandedDockItem;
    }
}
