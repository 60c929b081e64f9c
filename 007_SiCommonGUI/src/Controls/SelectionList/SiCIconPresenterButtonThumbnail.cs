using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Button of one image thumbnail; it is the drag data when a thumbnail is dragged onto an area
    /// image or the trash can.
    /// </summary>
    public class SiCIconPresenterButtonThumbnail : SiCIconPresenterButton
    {
        /// <summary>
        /// The thumbnail this button shows; null while it holds no thumbnail info.
        /// </summary>
        public SiSThumbnailInfo ThumbnailInfo
        {
            get { return ItemInfo as SiSThumbnailInfo; }
        }

        /// <summary>
        /// Thumbnails match by their GUID, as the thumbnail comparer does.
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSThumbnailInfo thumbnailInfo = info as SiSThumbnailInfo;
            return thumbnailInfo != null && ThumbnailInfo.m_sGUID == thumbnailInfo.m_sGUID;
        }
    }
}
