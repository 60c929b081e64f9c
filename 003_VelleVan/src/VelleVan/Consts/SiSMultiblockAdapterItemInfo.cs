/*
 * List item giving one position on the multiblock adapter and its state.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMultiblockAdapterItemInfo : SiSListItemInfoBase
    {
        public SiEMultiBlockAdapterPosition m_eItemPos;
        public SiEMultiBlockAdapterItemState m_eItemState;
    }
}
