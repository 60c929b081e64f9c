/*
 * Holds the display state of one dock-bar thumbnail: its sort index, the GUID of its bitmap, a
 * pennant state derived from the thumbnail status, and an ImageBrush that shows the bitmap. The
 * constructor parses the GUID once and then runs Update, the same path used for later status
 * changes. Update maps the status to a pennant state, lets the reference flag override that state,
 * and reloads the bitmap when a new thumbnail is announced. The ImageBrush instance never changes;
 * only its ImageSource is set, so anything bound to Image sees the new bitmap.
 */
using VelleVan;
using VelleVan.Consts;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SiCommonGUI.Controls.Acquire
{
    class SiCDockBarThumbnailInformation
    {
        internal SiCDockBarThumbnailInformation(SiSThumbnailInfo thumb)
        {
            _sortindex = thumb.m_uiSortIndex;
            // If m_sGUID does not parse, _bmpGuid keeps its default value and no error is raised.
            Guid.TryParse(thumb.m_sGUID, out _bmpGuid);
            PennantState = SiEPennantStates.Ignore;
            Update(thumb);
        }

        /// <summary>
        /// Returns whether the thumbnail has an image after the load.
        /// </summary>
        internal bool LoadImage(bool forceReload = false)
        {
            // A load happens only when it is forced or when a bitmap already exists. The first
            // bitmap therefore appears only after an Update with m_bNewThumbnailAvailable set;
            // after that, every Update refreshes it in place.
            if (forceReload || _imageSource != null)
            {
                try
                {
                    SiCAPIResourceManager resman = SiCAPIResourceManager.Instance;
                    // The first load creates the bitmap. Later loads write into the same
                    // WriteableBitmap object, so the brush keeps pointing at the same instance.
                    if (_imageSource == null)
                    {
                        _imageSource = resman.CreateWritableBitmap(_bmpGuid.ToString());
                    }
                    else
                    {
                        resman.UpdateWritableBitmap(_bmpGuid.ToString(), _imageSource);
                    }
                }
                catch (Exception)
                {
                }
                // This runs even after an exception has been swallowed; if creation failed,
                // _imageSource is still null and the brush shows nothing.
                _imageBrush.ImageSource = _imageSource;
            }
            return _imageSource != null;
        }

        private readonly Guid _bmpGuid;
        private readonly ImageBrush _imageBrush = new ImageBrush();
        private WriteableBitmap _imageSource;
        private SiEPennantStates _pennantState;
        private ulong _sortindex;

        public ulong Sortindex { get { return _sortindex; } }

        internal Guid BmpGuid { get { return _bmpGuid; } }

        internal ImageBrush Image { get { return _imageBrush; } }

        internal SiEPennantStates PennantState { get { return _pennantState; } set { _pennantState = value; } }

        internal void Update(SiSThumbnailInfo thumb)
        {
            PennantState = SiEPennantStates.Ignore;

            // The sort index is replaced only when the incoming value is not flagged as ignore by
            // IsSortindexIgnore and differs from the current one.
            if (!SiSListItemInfoBase.IsSortindexIgnore(thumb.m_uiSortIndex) && Sortindex != thumb.m_uiSortIndex)
            {
                _sortindex = thumb.m_uiSortIndex;
            }

            // Statuses with no case here leave the state as Ignore, set at the top of Update.
            switch (thumb.m_eThumbnailStatus)
            {
                case ECAIThumbnailStatus.eCAITS_NoPennant:
                    PennantState = SiEPennantStates.NoPennant;
                    break;

                case ECAIThumbnailStatus.eCAITS_BeingAnalysed:
                case ECAIThumbnailStatus.eCAITS_NotYetAnalysed:

                    PennantState = SiEPennantStates.Pending;
                    break;

                case ECAIThumbnailStatus.eCAITS_ProperlyEmbedded:

                    PennantState = SiEPennantStates.Correlated;
                    break;

                case ECAIThumbnailStatus.eCAITS_NotEmbedded:

                    PennantState = SiEPennantStates.Failed;
                    break;
            }

            // A thumbnail marked as reference shows Reference whatever its analysis status. A null
            // flag counts as not a reference.
            if (thumb.m_isReference != null && thumb.m_isReference == true)
                PennantState = SiEPennantStates.Reference;

            // The new-thumbnail flag is passed as forceReload, so a newly announced thumbnail is
            // loaded even if no bitmap exists yet.
            LoadImage(thumb.m_bNewThumbnailAvailable);
        }
    }
}
