/*
 * List item for an ortho export option: its function, group and a nullable favorite flag.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSOrthoExportInfo : SiSListItemInfoBase
    {
        public SiEOrthoExportItemFunction m_eItemFunction;
        public SiEOrthoExportItemGroup m_eItemGroup;
        public bool? m_tsIsFavorite;
    }
}
