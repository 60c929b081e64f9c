/*
 * List entry wrapping one thumbnail filter value.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSThumbnailFilterInfo : SiSListItemInfoBase
    {
        public ECAIThumbnailFilter m_eThumbnailFilter;
    }
}
