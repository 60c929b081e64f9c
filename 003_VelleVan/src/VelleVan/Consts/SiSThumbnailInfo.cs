/*
 * List entry for one thumbnail: GUID, number, date and time as strings, its acquisition area and
 * thumbnail area, type and status, and flags for a new thumbnail, drag and drop and reference.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSThumbnailInfo : SiSListItemInfoBase
    {
        public bool m_bNewThumbnailAvailable;
        public ECAIAreaType m_eAcqArea;
        public ECAIThumbnailArea m_eThumbnailArea;
        public ECAIThumbnailStatus m_eThumbnailStatus;
        public ECAIThumbnailType m_eThumbnailType;
        public bool? m_isDragDropEnabled;
        public bool? m_isReference;
        public string m_sGUID;
        public string m_sThumbnailDate;
        public string m_sThumbnailNumber;
        public string m_sThumbnailTime;
    }
}
