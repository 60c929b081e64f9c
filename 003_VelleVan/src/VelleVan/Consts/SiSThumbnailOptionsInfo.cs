/*
 * List entry wrapping one thumbnail options value.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSThumbnailOptionsInfo : SiSListItemInfoBase
    {
        public ECAIThumbnailOptions m_eThumbnailOptions;
    }
}
