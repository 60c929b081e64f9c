/*
 * Poses as a selection list so that drag-and-drop requests and replies can travel over the
 * selection-list messaging. PostRequestMessage wraps the action, target and file list in a
 * SiSDragDropFileInfo inside a WFA selection-list message and sends it under this object's key.
 * Replies come back through the list methods (AddItem, AddRange, UpdateItem, RemoveItem), which
 * all go to HandleResponseMessage. HandleResponseMessage copies the effect of a
 * SiSDragDropResponseInfo into the manager, and ClearItems resets that effect to None. Visibility,
 * enabled state and selection are fixed values.
 */
using System.Collections.Generic;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.SelectionList;

namespace SiCommonGUI.Managers
{
    internal class SiCDragDropFileManagerMessageAdapter : DependencyObject, SiCommonGUI.Controls.SelectionList.SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
    {
        public SiCDragDropFileManagerMessageAdapter()
        {
            // The key is stored as an attached value on this object through the manager's static
            // accessors.
            GuiElementKey = new SiCSelectionListKey(SiESelectionTarget.WFA);
        }

        public void PostRequestMessage(SiEDragDropAction action, SiEDragDropTarget target, List<string> fileList = null)
        {
            var fileInfo = new SiSDragDropFileInfo();

            // Always Add, whatever the drag action; the drag action travels in m_eDragDropAction.
            fileInfo.eMsgAction = SiEMessageAction.Add;
            fileInfo.m_eDragDropAction = action;
            fileInfo.m_eDragDropTarget = target;
            fileInfo.m_sFileList = fileList;


            var data = new SiSMessageWFASelectionListData();
            data.selectionListKey = GuiElementKey;
            // Every request is sent as a left-button click.
            data.selectionClickType = SiESelectionClickType.LeftButton;
            data.m_DragDropFileInfo = fileInfo;

            SiCSelectionListManager.Instance.Send(data);
        }

        private void HandleResponseMessage(SiSListItemInfoBase info)
        {
            // Items of any other type are ignored and leave the effect unchanged.
            var i = info as SiSDragDropResponseInfo;
            if (i!=null)
            {
                SiCDragDropFileManager.Instance.DragDropEffect = i.m_eDragDropEffect;
            }
        }

        #region Dependency property
        public static readonly DependencyProperty SelectionListTypeProperty =
            DependencyProperty.Register("SelectionListType", typeof (SiESelectionListType),
                                        typeof (SiCDragDropFileManagerMessageAdapter),
                                        new FrameworkPropertyMetadata(SiESelectionListType.List));

        #endregion

        #region ISelectionList interface


        public SiCSelectionListKey GuiElementKey
        {
            get { return SiCSelectionListManager.GetSelectionListKey(this); }
            set { SiCSelectionListManager.SetSelectionListKey(this, value); }
        }

        public SiESelectionListType SelectionListType
        {
            get { return (SiESelectionListType) GetValue(SelectionListTypeProperty); }
            set { SetValue(SelectionListTypeProperty, value); }
        }

        public void AddRange(System.Collections.IList list)
        {
            // Each element is cast in the foreach, so an element that is not a SiSListItemInfoBase
            // throws InvalidCastException.
            foreach (SiSListItemInfoBase item in list)
            {
                HandleResponseMessage(item);
            }
        }

        public void AddItem(SiSListItemInfoBase info)
        {
            HandleResponseMessage(info);
        }


        public bool IsVisible
        {
            get { return true; }
            set {  }
        }

        public bool IsEnabled
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Update and remove replies are handled like added ones, and both report success.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            HandleResponseMessage(info);
            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            HandleResponseMessage(info);
            return true;
        }

        /// <summary>
        /// A cleared list means no effect, so later drag events report None until a new reply
        /// arrives.
        /// </summary>
        public void ClearItems()
        {
            SiCDragDropFileManager.Instance.DragDropEffect = SiEDragDropEffect.None;
        }

        public bool ShowOnCrystalLayer()
        {
            return false;
        }

        public System.Type ContainerType
        {
            get { return null; }
        }


        #endregion

        public object GetSelectedItem()
        {
            return null;
        }
    }
}
