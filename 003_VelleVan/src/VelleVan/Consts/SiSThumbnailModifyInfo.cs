/*
 * List entry wrapping one thumbnail modify value.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSThumbnailModifyInfo : SiSListItemInfoBase
    {
        public ECAIThumbnailModify m_eThumbnailModify;
    }
}
