/*
 * List entry wrapping one thumbnail select value.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSThumbnailSelectInfo : SiSListItemInfoBase
    {
        public ECAIThumbnailSelect m_eThumbnailSelect;
    }
}
