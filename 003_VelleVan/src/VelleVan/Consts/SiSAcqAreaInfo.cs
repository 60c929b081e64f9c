/*
 * A serializable list item describes an acquisition area. It holds its type and destination type,
 * a selection type, one thumbnail and a thumbnail list, and seven bool? flags. Each flag can stay
 * null beside true and false, and the list is null unless filled.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAcqAreaInfo : SiSListItemInfoBase
    {
        public ECAIAreaType m_eAreaType;
        public SiSThumbnailInfo m_thumbnail;
        public bool? m_isObligatory;
        public SiEAreaSelectionType m_eSelectionType;
        public ECAIAreaType m_eDestinationAreaType;
        public bool? m_isThumbnailBarActive;
        public bool? m_isLocked;
        public bool? m_isImmutable;
        public bool? m_hasUnmergedClusters;
        public bool? m_isDragableCopyMove;
        public bool? m_isDragableDelete;
        public List<SiSThumbnailInfo> m_thumbnailList;
    }
}
