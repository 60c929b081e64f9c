/*
 * Hosts thumbnail tiles in the bar registered for the ThumbnailBar target and turns drag-and-drop
 * gestures on its thumbnails into selection-list actions. Adding and removing go through the base
 * container. While the bar is loaded, it listens to the static SiCDragDropHelper.ItemDropped
 * event. Dropping one of its own thumbnails onto an acquisition area image posts a Move response
 * for that area, and dropping it onto a patient trash dock icon deletes the thumbnail.
 * DeleteItemForArea builds a Remove response for a given GUID and area and sends it through the
 * selection list manager.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.DefaultTileView;
using FenraNo.DragDrop;
using FenraNo.SelectionList;
using System;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Thumbnail
{
    public class SiCTilePresenterThumbBar : SiCTilePresenterContainer
    {
        #region Constructor

        public SiCTilePresenterThumbBar()
        {
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.ThumbnailBar, this);
            // Each bar adds its own handler while loaded, and the handler filters drops by source
            // and target type.
            Loaded += (s, e) => { SiCDragDropHelper.ItemDropped -= DragDropHelper_ItemDropped; SiCDragDropHelper.ItemDropped += DragDropHelper_ItemDropped; };
            // Unsubscribing on unload stops the static event from holding on to this bar after it
            // leaves the visual tree.
            Unloaded += (s, e) => SiCDragDropHelper.ItemDropped -= DragDropHelper_ItemDropped;
        }


        static SiCTilePresenterThumbBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterThumbBar), new FrameworkPropertyMetadata(typeof(SiCTilePresenterThumbBar)));
        }
        #endregion

        #region Methods
        public override void AddItem(object item, string parentkey = null)
        {
            // parentkey is not passed on, so the base receives its default value.
            base.AddItem(item);
        }

        public override bool RemoveItem(object item)
        {
            var res = base.RemoveItem(item);

            // Callers get true whatever the base removal reported.
            return true;
        }


        private void DragDropHelper_ItemDropped(object sender, SiCDragDropEventArgs e)
        {
            if (e.DragTarget == null)
                return;

            // Only drags that start from a thumbnail item in this bar are handled; other sources are ignored.
            if (e.DragSource is SiCTilePresenterThumbnailItemControl && ((SiCTilePresenterThumbnailItemControl)e.DragSource).IsDescendantOf(this))
            {
                var src = e.DragSource as SiCTilePresenterThumbnailItemControl;
                if (e.DragTarget is SiCAcqAreaImageItemControl)
                {
                    var areaItem = e.DragTarget as SiCAcqAreaImageItemControl;
                    // A null DataIsSelected counts as false for the flag sent with the Move
                    // response.
                    bool onX = false;
                    if (areaItem.DataIsSelected != null)
                    {
                        onX = areaItem.DataIsSelected.Value;
                    }

                    src.PostResponseMessage(SiEThumbnailSelectionType.Move,
                                            SiESelectionClickType.Signal,
                                            areaItem.DataAreaType,
                                            onX);
                }
                // remove from bar
                else if (e.DragTarget.GetType() == typeof(SiCommonGUI.Controls.SelectionList.DockIconPresenter.SiCDockListViewItem))
                {

                    // The target was matched by exact type, so subclasses of the dock item do not
                    // reach this branch. Only the two patient trash icons delete the thumbnail;
                    // other dock icons, or a DataContext of another type, leave it alone.
                    var context = ((SiCommonGUI.Controls.SelectionList.DockIconPresenter.SiCDockListViewItem)e.DragTarget).DataContext as ViewModel.Data.SiCDockIconPresenterViewModel;
                    if (context != null)
                    {
                        var target = context.DockIcon;

                        if (target.Equals(SiEDockIcon.PatientAqTrash) ||
                            target.Equals(SiEDockIcon.PatientRefTrash))
                        {
                            src.Delete();
                        }
                    }
                }
            }
        }

        internal void DeleteItemForArea(Guid guid, ECAIAreaType area)
        {

            // The message is addressed with the key of the first item, so nothing is sent while
            // the bar is empty.
            if (HasItems)
            {

                var msgInfo = new SiSMessageWFASelectionListData();
                msgInfo.selectionListKey = ((SiCTilePresenterModel)Items[0]).GuiElementKey;
                var data = new SiSThumbnailResponseInfo();
                // The GUID is sent as its string form.
                data.m_sGUID = guid.ToString();
                data.m_eSelectionType = SiEThumbnailSelectionType.Remove;
                data.m_eDestinationArea = area;
                msgInfo.m_ThumbnailResponseInfo = data;
                SiCSelectionListManager.Instance.Send(msgInfo);
            }
        }



        #endregion Methods
    }
}
