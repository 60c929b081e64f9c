using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Data;

using VelleVan.Consts;

using FenraNo.CustomControls;
using FenraNo.DragDrop;
using FenraNo.Commands;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Model for one scanned object in the side panel. User actions do not change anything here
    /// directly. Each one stores a pending request, sets HasChanges and raises ChangesOccurred.
    /// GetItemForResponse then packs all pending requests into one outgoing copy and resets them,
    /// so each request is sent once.
    /// </summary>
    public class SiCScanObjectSubItemViewModel : SiCListItemInfoViewModel<SiSScanObjectInfo>, IComparable<SiCScanObjectSubItemViewModel>
    {
        //---------------------------------------------------
        #region declarations.

        /// <summary>
        /// flag to indicate a running update (ignore change events)
        /// </summary>
        private bool _isUpdateRunning = false;

        /// <summary>
        /// flag to indicate that there are changes to push to the DB
        /// </summary>
        private bool _hasChanges = false;

        /// <summary>
        /// flag to indicate to the item collection that this item is requesting the selection. ( *nullable* for stateless sendmessage calls )
        /// </summary>
        private bool? _isSelectRequested = null;

        /// <summary>
        /// flag to indicate to the item collection that this item is requesting an context operation.
        /// </summary>
        private SiEScanObjectContextOperation? _operationRequested = null;

        /// <summary>
        /// flag to indicate to the item collection that this item is requesting an drag and drop operation.
        /// </summary>
        private SiEScanObjectDragAndDropOperation _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.None;

        private bool _isMandatory = false;

        private string _displayName = string.Empty;

        /// <summary>
        /// member variable of the Drag And Drop Source Id 
        /// </summary>
        private string _dragAndDropSourceId = string.Empty;

        /// <summary>
        /// member variable of the status icon
        /// </summary>
        private ImageSource _statusIcon = null;

        private SiEScanObjectAddonIcon _addonIconEnum = SiEScanObjectAddonIcon.None;

        private SiEObjectDieType _dieObjectType = SiEObjectDieType.none;

        private SiESubObjectType _subObjectType = SiESubObjectType.none;

        private SiEMainObjectType _mainObjectType = SiEMainObjectType.none;

        /// <summary>
        /// member variable of scan object context menu.
        /// </summary>
        private ObservableCollection<SiCContextMenuItem> _contextMenuItems = null;

        /// <summary>
        /// ClickCommand
        /// </summary>
        private SiCRelayCommand _subClickCommand = null;

        /// <summary>
        /// CutCommand
        /// </summary>
        private SiCRelayCommand _subCutCommand = null;

        /// <summary>
        /// CopyCommand.
        /// </summary>
        private SiCRelayCommand _subCopyCommand = null;

        /// <summary>
        /// PasteCommand
        /// </summary>
        private SiCRelayCommand _subPasteCommand = null;

        /// <summary>
        /// SwapCommand
        /// </summary>
        private SiCRelayCommand _subSwapCommand = null;

        /// <summary>
        /// DeleteObjectCommand
        /// </summary>
        private SiCRelayCommand _subDeleteObjectCommand = null;

        /// <summary>
        /// DeleteScanDataCommand
        /// </summary>
        private SiCRelayCommand _subDeleteScanDataCommand = null; 
        
        private SiCRelayCommand _subDragAndDropCopyCommand = null;

        private SiCRelayCommand _subDragAndDropMoveCommand = null;

        private SiCRelayCommand _subDragAndDropSwapCommand = null;

        private SiCRelayCommand _subDragAndDropCancelCommand = null;

        private bool _dropTargetsUpdateRequired = false;

        private List<string> _allowedDropTargets = new List<string>();

        private List<string> _allowedSwapTargets = new List<string>();

        private bool _isDragable = false;

        /// <summary>
        /// member variable of the is drag mouse over property
        /// </summary>
        private bool _isDragMouseOver = false;

        /// <summary>
        /// member variable of the is seperator visible property
        /// </summary>
        private bool _isSeparatorVisible = false;
        #endregion declarations.

        #region properties
        /// <summary>
        /// Raised with null event args whenever a new request is pending. HasChanges stays true
        /// until GetItemForResponse runs.
        /// </summary>
        public event EventHandler ChangesOccurred;

        //---------------------------------------------------
        /// <summary>
        /// Database ID
        /// </summary>
        public string ItemID
        {
            get
            {
                // The id lives in ItemInfo itself, so the deep copy made for the response carries
                // it.
                return ItemInfo.m_sId;
            }
            private set
            {
                SetField(ref ItemInfo.m_sId, value, nameof(ItemID));
            }
        }

        //---------------------------------------------------
        /// <summary>
        /// Context Mask
        /// </summary>
        public uint ContextOperationsMask
        {
            get
            {
                return ItemInfo.m_uiContextOperations;
            }
            private set
            {
                SetField(ref ItemInfo.m_uiContextOperations, value, nameof(ContextOperationsMask));
            }
        }

        //---------------------------------------------------
        /// <summary>
        /// Icon resource file name.
        /// </summary>
        public ImageSource Icon
        {
            get;
            private set;
        }

        //---------------------------------------------------
        /// <summary>
        /// Icon resource file name.
        /// </summary>
        public ImageSource DragIcon
        {
            get;
            private set;
        }

        public ImageSource StatusIcon
        {
            get
            {
                return _statusIcon;
            }
            private set
            {
                SetField(ref _statusIcon, value, nameof(StatusIcon));
            }
        }

        public SiEScanObjectAddonIcon AddonIconEnum
        {
            get
            {
                return _addonIconEnum;
            }
            private set
            {
                SetField(ref _addonIconEnum, value, nameof(AddonIconEnum));
            }
        }

        public SiEObjectDieType DieObjectType
        { 
            get
            {
                    return _dieObjectType;
            }
            private set
            {
                SetField(ref _dieObjectType, value, nameof(DieObjectType));
            }
        }

        public SiESubObjectType SubObjectType
        {
            get
            {
                    return _subObjectType;
            }
            private set
            {
                SetField(ref _subObjectType, value, nameof(SubObjectType));
            }
        }

        public SiEMainObjectType MainObjectType
        {
            get
            {
                    return _mainObjectType;
            }
            // Unlike the other type properties, this setter is public. It must hold the main type
            // before Update, because the icon resource names are built from it.
            set
            {
                SetField(ref _mainObjectType, value, nameof(MainObjectType));
            }
        }

        //---------------------------------------------------
        /// <summary>
        /// flag to indicate if there are any changes to send to the DB
        /// </summary>
        public bool HasChanges
        { 
            get
            {
                return _hasChanges;
            }
        }

        /// <summary>
        /// flag to indicate to the item collection that this item is requesting the selection. ( *nullable* for stateless sendmessage calls )
        /// </summary>
        public bool? IsSelectRequested
        {
            get
            {
                return _isSelectRequested;
            }
        }

        //---------------------------------------------------
        /// <summary>
        /// Command for the click on the item.
        /// </summary>
        public System.Windows.Input.ICommand SubClickCommand
        {
            get
            {
                if (_subClickCommand == null)
                {
                    _subClickCommand = new SiCRelayCommand(o => ExecuteSubClickCommand(o), null);
                }
                return _subClickCommand;
            }
        }

        private void ExecuteSubClickCommand(object obj)
        {
            // A click on an item that is already selected does nothing. During Update the request
            // is still stored without raising ChangesOccurred, and it goes out with the next
            // response.
            if(IsSelected == false)
            {
                _isSelectRequested = true;
                if (_isUpdateRunning == false)
                { 
                    _hasChanges = true;
                    ChangesOccurred?.Invoke(this, null);
                }
            }
        }

        /// <summary>
        /// Command for the Cut context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubCutCommand
        {
            get
            {
                if (_subCutCommand == null)
                {
                    _subCutCommand = new SiCRelayCommand(o => ExecuteSubCutCommand(o), null);
                }
                return _subCutCommand;
            }
        }

        /// <summary>
        /// The request is recorded only outside Update. A later context command before the next
        /// response overwrites an earlier one, so only one operation is sent. The other context
        /// commands below follow the same rule.
        /// </summary>
        private void ExecuteSubCutCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of cut command
                _operationRequested = SiEScanObjectContextOperation.Cut;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the Copy context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubCopyCommand
        {
            get
            {
                if (_subCopyCommand == null)
                {
                    _subCopyCommand = new SiCRelayCommand(o => ExecuteSubCopyCommand(o), null);
                }
                return _subCopyCommand;
            }
        }

        private void ExecuteSubCopyCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of copy command
                _operationRequested = SiEScanObjectContextOperation.Copy;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the Paste context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubPasteCommand
        {
            get
            {
                if (_subPasteCommand == null)
                {
                    _subPasteCommand = new SiCRelayCommand(o => ExecuteSubPasteCommand(o), null);
                }
                return _subPasteCommand;
            }
        }

        private void ExecuteSubPasteCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of paste command
                _operationRequested = SiEScanObjectContextOperation.Paste;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the Swap context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubSwapCommand
        {
            get
            {
                if (_subSwapCommand == null)
                {
                    _subSwapCommand = new SiCRelayCommand(o => ExecuteSubSwapCommand(o), null);
                }
                return _subSwapCommand;
            }
        }

        private void ExecuteSubSwapCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of swap command
                _operationRequested = SiEScanObjectContextOperation.Swap;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the DeleteObject context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubDeleteObjectCommand
        {
            get
            {
                if (_subDeleteObjectCommand == null)
                {
                    _subDeleteObjectCommand = new SiCRelayCommand(o => ExecuteSubDeleteObjectCommand(o), null);
                }
                return _subDeleteObjectCommand;
            }
        }

        private void ExecuteSubDeleteObjectCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of delete object command
                _operationRequested = SiEScanObjectContextOperation.DeleteObject;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the DeleteScanData context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubDeleteScanDataCommand
        {
            get
            {
                if (_subDeleteScanDataCommand == null)
                {
                    _subDeleteScanDataCommand = new SiCRelayCommand(o => ExecuteSubDeleteScanDataCommand(o), null);
                }
                return _subDeleteScanDataCommand;
            }
        }

        private void ExecuteSubDeleteScanDataCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of delete scan data command
                _operationRequested = SiEScanObjectContextOperation.DeleteScanData;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the drag and drop Copy context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubDragAndDropCopyCommand
        {
            get
            {
                if (_subDragAndDropCopyCommand == null)
                {
                    _subDragAndDropCopyCommand = new SiCRelayCommand(o => ExecuteSubDragAndDropCopyCommand(o), null);
                }
                return _subDragAndDropCopyCommand;
            }
        }

        /// <summary>
        /// The drag-and-drop commands follow the same rule, and the last choice before the response
        /// wins. The operation is sent only if a source id was set through SetDragAndDropSourceId.
        /// </summary>
        private void ExecuteSubDragAndDropCopyCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of drag and drop copy
                _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.Copy;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the drag and drop Move context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubDragAndDropMoveCommand
        {
            get
            {
                if (_subDragAndDropMoveCommand == null)
                {
                    _subDragAndDropMoveCommand = new SiCRelayCommand(o => ExecuteSubDragAndDropMoveCommand(o), null);
                }
                return _subDragAndDropMoveCommand;
            }
        }

        private void ExecuteSubDragAndDropMoveCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of drag and drop move
                _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.Move;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the drag and drop Swap context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubDragAndDropSwapCommand
        {
            get
            {
                if (_subDragAndDropSwapCommand == null)
                {
                    _subDragAndDropSwapCommand = new SiCRelayCommand(o => ExecuteSubDragAndDropSwapCommand(o), null);
                }
                return _subDragAndDropSwapCommand;
            }
        }

        private void ExecuteSubDragAndDropSwapCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of drag and drop swap
                _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.Swap;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Command for the drag and drop Cancel context menu item.
        /// </summary>
        public System.Windows.Input.ICommand SubDragAndDropCancelCommand
        {
            get
            {
                if (_subDragAndDropCancelCommand == null)
                {
                    _subDragAndDropCancelCommand = new SiCRelayCommand(o => ExecuteSubDragAndDropCancelCommand(o), null);
                }
                return _subDragAndDropCancelCommand;
            }
        }

        private void ExecuteSubDragAndDropCancelCommand(object obj)
        {
            if (_isUpdateRunning == false)
            {
                // request of drag and drop cancel
                _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.Cancel;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        public bool IsMandatory
        {
            get
            {
                return _isMandatory;
            }
            private set
            {
                SetField(ref _isMandatory, value, nameof(IsMandatory));
            }
        }

        public bool IsDragable
        {
            get
            {
                return _isDragable;
            }
            private set
            {
                SetField(ref _isDragable, value, nameof(IsDragable));
            }
        }

        /// <summary>
        /// is drag mouse over property
        /// </summary>
        public bool IsDragMouseOver
        {
            get
            {
                return _isDragMouseOver;
            }
            set
            {
                bool notify = SetField(ref _isDragMouseOver, value, nameof(IsDragMouseOver));
                if (notify == true)
                {
                    OnPropertyChanged(nameof(IsDragMouseOver));
                }
            }
        }

        /// <summary>
        /// is seperator visible property
        /// </summary>
        public bool IsSeparatorVisible
        {
            get
            {
                return _isSeparatorVisible;
            }
            set
            {
                bool notify = SetField(ref _isSeparatorVisible, value, nameof(IsSeparatorVisible));
                if (notify == true)
                {
                    OnPropertyChanged(nameof(IsSeparatorVisible));
                }
            }
        }


        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            private set
            {
                SetField(ref _displayName, value, nameof(DisplayName));
            }
        }

        /// <summary>
        /// Gets the context-menu items as acollection for binding.
        /// </summary>
        public ObservableCollection<SiCContextMenuItem> ContextMenuItems
        {
            // The first read builds the regular menu with an empty mask. Update then applies the
            // real mask.
            get
            {
                if (_contextMenuItems == null)
                {
                    UpdateContextMenu();
                }

                return _contextMenuItems;
            }
            private set
            {
                SetField(ref _contextMenuItems, value, nameof(ContextMenuItems));
            }
        }

        //---------------------------------------------------
        #endregion properties

        #region Construktor
        //---------------------------------------------------
        /// <summary>
        /// c'tor of SiCScanObjectSubItemViewModel.
        /// </summary>
        /// <param name="listItemInfo">Item-Info</param>
        public SiCScanObjectSubItemViewModel(SiSScanObjectInfo listItemInfo)
            : base(listItemInfo)
        {
        }

        #endregion Construktor

        //---------------------------------------------------
        #region Functions public
        //---------------------------------------------------
        /// <summary>
        /// Interface-Funktion to update the values of scan job data.
        /// </summary>
        /// <param name="updateInfo">Scan job data to copy values from.</param>
        public override void Update(SiSScanObjectInfo updateInfo)
        {
            // While this flag is set, commands still record their request but do not set
            // HasChanges or raise ChangesOccurred. The finally block clears it even if base.Update
            // throws, so the commands never stay silenced.
            _isUpdateRunning = true;

            try
            {
                // update the base data
                base.Update(updateInfo);

                // A missing value means "leave as is", so partial updates never reset these flags.
                if (updateInfo.m_tsIsMandatory.HasValue == true)
                {
                    IsMandatory = updateInfo.m_tsIsMandatory.Value;
                }

                if (updateInfo.m_tsCanDrag.HasValue == true)
                {
                    IsDragable = updateInfo.m_tsCanDrag.Value;
                }

                // An empty name leaves the current one unchanged. An ignore template keeps the
                // current name too, unless a sub or die type is given, in which case the name is
                // derived from the update.
                if (string.IsNullOrEmpty(updateInfo.m_sDisplayName) == false)
                {
                    if (SiSStringTemplates.IsIgnore(updateInfo.m_sDisplayName) == false)
                    {
                        DisplayName = updateInfo.m_sDisplayName;
                    }
                    else if ((updateInfo.m_eSubObjectType != SiESubObjectType.none) || (updateInfo.m_eObjectDieType != SiEObjectDieType.none))
                    {
                        DisplayName = SiCScanObjectInfoAdapterViewModel.DescriptionGetter(updateInfo);
                    }
                }

                if (updateInfo.m_eSubObjectType != SiESubObjectType.none)
                {
                    // The comparison must run before SubObjectType is assigned below, or the types
                    // would always match and the icons would never reload. specificObject gets no
                    // icon here because its icon comes from the die type branch that follows.
                    if ((updateInfo.m_eSubObjectType != SubObjectType) && (updateInfo.m_eSubObjectType != SiESubObjectType.specificObject))              
                    {
                        // The resource name is built from the main object type, so MainObjectType
                        // must be set before the first update that carries a sub type. The result
                        // is a template with a {0} slot, for example "IDI_" + main type + "_{0}",
                        // which is passed to the helper together with the sub type.
                        string imgResource = "IDI_" + _mainObjectType.ToString() + "_{0}";
                        Icon = SiCSidePanelHelper.GetApplicationImageResource(imgResource, updateInfo.m_eSubObjectType, null, false);

                        imgResource = "IDI_DragAndDrop_" + _mainObjectType.ToString() + "_{0}";
                        DragIcon = SiCSidePanelHelper.GetApplicationImageResource(imgResource, updateInfo.m_eSubObjectType, null, false);

                        // Icon and DragIcon are plain auto-properties with no change notification,
                        // so the binding is told about them explicitly.
                        OnPropertyChanged(nameof(Icon));
                        OnPropertyChanged(nameof(DragIcon));
                    }

                    SubObjectType = updateInfo.m_eSubObjectType;
                }

                // This test reads SubObjectType after the assignment above. A single update that
                // switches to specificObject and also carries a die type therefore applies both in
                // one pass.
                if ((updateInfo.m_eObjectDieType != SiEObjectDieType.none) && (SubObjectType == (SiESubObjectType.specificObject)))
                {
                    if ((updateInfo.m_eObjectDieType != DieObjectType))
                    {
                        string imgResource = "IDI_" + _mainObjectType.ToString() + "_{0}";
                        Icon = SiCSidePanelHelper.GetApplicationImageResource(imgResource, updateInfo.m_eObjectDieType, null, false);

                        imgResource = "IDI_DragAndDrop_" + _mainObjectType.ToString() + "_{0}";
                        DragIcon = SiCSidePanelHelper.GetApplicationImageResource(imgResource, updateInfo.m_eObjectDieType, null, false);

                        OnPropertyChanged(nameof(Icon));
                        OnPropertyChanged(nameof(DragIcon));
                    }

                    DieObjectType = updateInfo.m_eObjectDieType;
                }

                // None means "no change", so an update can never reset the status icon back to
                // None.
                if (updateInfo.m_eStatusIcon != SiEScanObjectAddonIcon.None)
                {
                    // update the status icon on change
                    StatusIcon = SiCScanObjectInfoAdapterViewModel.AddonIconGetter(updateInfo);

                    AddonIconEnum = updateInfo.m_eStatusIcon;
                }
                
                // An id that matches the ignore template keeps the existing id.
                if(SiSStringTemplates.IsIgnore(updateInfo.m_sId) == false)
                {
                    ItemID = updateInfo.m_sId;
                }

                // A mask of 0 means "no change", so Update can never empty the menu. Reading
                // ContextMenuItems builds the menu first if it does not exist yet, and the mask is
                // then applied to it.
                if (updateInfo.m_uiContextOperations > 0)
                {
                    ContextOperationsMask = updateInfo.m_uiContextOperations;

                    SiCScanObjectInfoAdapterViewModel.ContextMenuUpdater(ContextOperationsMask, ContextMenuItems);
                    OnPropertyChanged(nameof(ContextMenuItems));
                }

                // update the list of allowed drop targets
                if(updateInfo.m_eDragAndDropListRequest == SiEScanObjectDropTargetsRequest.Clone)
                {
                    // Clone with a null or empty list keeps the previous targets; only Delete
                    // empties them. The incoming list instance is kept, not copied.
                    if (updateInfo.m_aDragAndDropTargets?.Count > 0)
                    {
                        _allowedDropTargets = updateInfo.m_aDragAndDropTargets;
                    }
                }
                else if (updateInfo.m_eDragAndDropListRequest == SiEScanObjectDropTargetsRequest.Delete)
                {
                    // Delete empties the existing list rather than replacing it.
                    if (_allowedDropTargets != null)
                    {
                        _allowedDropTargets.Clear();
                    }
                }

                // update the list of allowed swap targets
                if (updateInfo.m_eDragAndDropSwapListRequest == SiEScanObjectDropTargetsRequest.Clone)
                {
                    if (updateInfo.m_aDragAndDropSwapTargets?.Count > 0)
                    {
                        _allowedSwapTargets = updateInfo.m_aDragAndDropSwapTargets;
                    }
                }
                else if (updateInfo.m_eDragAndDropSwapListRequest == SiEScanObjectDropTargetsRequest.Delete)
                {
                    if (_allowedSwapTargets != null)
                    {
                        _allowedSwapTargets.Clear();
                    }
                }
            }
            finally
            {
                _isUpdateRunning = false;
            }
        }

        //---------------------------------------------------
        /// <summary>
        /// Does the cleanup on the menu data.
        /// </summary>
        public void Cleanup()
        {
            // Only the menu entries are removed. The collection object itself stays, so later
            // reads of ContextMenuItems return the same empty collection instead of rebuilding it.
            _contextMenuItems?.Clear();
        }

        //---------------------------------------------------
        /// <summary>
        /// Interface-Funktion to check if drop target with given ID is allowd.
        /// </summary>
        /// <param name="dropTargetID"></param>
        public bool IsDropTargetAllowed(string dropTargetID)
        { 
            // Returns false when the list is null or does not contain the id.
            if((_allowedDropTargets != null) && (_allowedDropTargets.Contains(dropTargetID) == true))
            {
                return true;
            }

            return false;
        }

        //---------------------------------------------------
        /// <summary>
        /// Interface-Funktion to check if swap target with given ID is allowd.
        /// </summary>
        /// <param name="swapTargetID"></param>
        public bool IsSwapTargetAllowed(string swapTargetID)
        {
            if ((_allowedSwapTargets != null) && (_allowedSwapTargets.Contains(swapTargetID) == true))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Interface-Function to get informed of drag begin.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Drag drop event-args.</param>
        public void OnDragDropItemDragStart(object sender, SiCDragDropEventArgs e)
        {
            // Only a drag of this item itself matters. Drag starts of other items are ignored.
            if (e.DragData == this)
            {
                _dropTargetsUpdateRequired = true;

                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }

        //---------------------------------------------------
        /// <summary>
        /// Interface-Function to get informed of drag end.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Drag drop event-args.</param>
        public void OnDragDropItemDragEnd(object sender, SiCDragDropEventArgs e)
        {
        }

        //---------------------------------------------------
        /// <summary>
        /// Interface-Function to get informed of drag and drop drop.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Drag drop event-args.</param>
        public void OnDragDropItemDropped(object sender, SiCDragDropEventArgs e)
        {                       
        }

        //---------------------------------------------------
        /// <summary>
        /// Interface-Function to get informed of context menu close.
        /// </summary>
        public void OnContextMenuClosed()
        {
            // After any context menu closes, the regular menu is rebuilt from the current mask.
            // This also replaces a drag-and-drop menu. The mouse-over highlight and the pending
            // drag source id are cleared at the same time.
            UpdateContextMenu(ContextOperationsMask);
            OnPropertyChanged(nameof(ContextMenuItems));

            IsDragMouseOver = false;

            SetDragAndDropSourceId(string.Empty);
        }

        /// <summary>
        /// The menu is rebuilt from scratch, which drops the bindings of the previous menu. Indexes
        /// 0 to 3 assume the updater always produces at least four items, in the order copy, move,
        /// swap, cancel. Fewer items throw ArgumentOutOfRangeException.
        /// </summary>
        public void SwitchContextMenuToDragAndDropMenu(bool isSwapAllowed)
        {
            _contextMenuItems = new ObservableCollection<SiCContextMenuItem>();
            SiCScanObjectInfoAdapterViewModel.DragAndDropContextMenuUpdater(isSwapAllowed, _contextMenuItems);

            BindingOperations.SetBinding(_contextMenuItems[0], MenuItem.CommandProperty, new Binding("SubDragAndDropCopyCommand") { Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[1], MenuItem.CommandProperty, new Binding("SubDragAndDropMoveCommand") { Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[2], MenuItem.CommandProperty, new Binding("SubDragAndDropSwapCommand") { Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[3], MenuItem.CommandProperty, new Binding("SubDragAndDropCancelCommand") { Source = this, Mode = BindingMode.OneWay });

            OnPropertyChanged(nameof(ContextMenuItems));
        }

        #endregion Functions public

        //---------------------------------------------------
        #region Functions private / internal
        //---------------------------------------------------
        /// <summary>
        /// Sets the Id of the Drag And Drop Source (Scan Object) 
        /// </summary>
        /// <param name="id">The Drag And Drop Source Id</param>
        public void SetDragAndDropSourceId(string id)
        {
            // The id is consumed and reset by GetItemForResponse. It is also reset when the
            // context menu closes.
            _dragAndDropSourceId = id;
        }

        /// <summary>
        /// Interface-Funktion to prepare the item for response to the client.
        /// </summary>
        /// <returns>The Response Inforamtion.</returns>
        internal SiSScanObjectInfo GetItemForResponse()
        {
            // The outgoing message is a deep copy, so the per-response fields set below never
            // change ItemInfo itself.
            SiSScanObjectInfo copy = SiCDeepCopyHelper.DeepCopy<SiSScanObjectInfo>(ItemInfo);
            copy.eMsgAction = SiEMessageAction.updateItemWithoutSend;
            copy.m_sId = ItemInfo.m_sId;

            // The selection request is sent only once. After sending it becomes false, and it
            // stays null until the first click. If no request is pending, isSelected is left as
            // the copy has it.
            if (_isSelectRequested == true)
            {
                copy.isSelected = true;

                // set it back to false - so that it's only selected once
                _isSelectRequested = false;
            }

            // add the Context Operations Mask from _operationRequested
            copy.m_uiContextOperations = 0;
            if (_operationRequested.HasValue == true)
            {
                copy.m_uiContextOperations = (uint)_operationRequested;

                _operationRequested = null;
            }

            // add the Drag And Drop Operations Mask from _dragAndDropOperationRequested and the Source Id from _dragAndDropSourceId
            if (_dragAndDropOperationRequested != SiEScanObjectDragAndDropOperation.None)
            {
                // Set the Op and Source
                if (_dragAndDropSourceId != null && _dragAndDropSourceId != string.Empty)
                {
                    copy.m_eDragAndDropOperation = _dragAndDropOperationRequested;
                    copy.m_sDragAndDropSourceId = _dragAndDropSourceId;
                }

                // Reset Properties
                _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.None;
                _dragAndDropSourceId = string.Empty;
            }
           
            // add the flag to request the list of allowed drop targets
            if (_dropTargetsUpdateRequired == true)
            {
                // A drag start on this item asks for its drop target list in the next response.
                // The flag is reset whether or not it was set.
                copy.m_eDragAndDropListRequest = SiEScanObjectDropTargetsRequest.Clear;
            }
            _dropTargetsUpdateRequired = false;

            // From here on HasChanges is false until the next command or drag start.
            _hasChanges = false;

            return copy;
        }

        //---------------------------------------------------
        /// <summary>
        /// Internal function to update or create the context menu.
        /// </summary>
        /// <param name="contextOperationsMask"></param>
        private void UpdateContextMenu(uint contextOperationsMask = 0)
        {
            // The menu is rebuilt from scratch each time. On lazy creation the mask is 0. Indexes
            // 0 to 5 assume the updater always produces six items, in the order cut, copy, paste,
            // swap, delete scan data, delete object. Note that delete scan data comes before
            // delete object.
            _contextMenuItems =  new ObservableCollection<SiCContextMenuItem>();
            SiCScanObjectInfoAdapterViewModel.ContextMenuUpdater(contextOperationsMask, _contextMenuItems);

            BindingOperations.SetBinding(_contextMenuItems[0], MenuItem.CommandProperty, new Binding("SubCutCommand") {Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[1], MenuItem.CommandProperty, new Binding("SubCopyCommand") {Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[2], MenuItem.CommandProperty, new Binding("SubPasteCommand") {Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[3], MenuItem.CommandProperty, new Binding("SubSwapCommand") {Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[4], MenuItem.CommandProperty, new Binding("SubDeleteScanDataCommand") {Source = this, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(_contextMenuItems[5], MenuItem.CommandProperty, new Binding("SubDeleteObjectCommand") {Source = this, Mode = BindingMode.OneWay });
        }

        /// <summary>
        /// IComparable interface. Compare or Sort based on the Sort INdex.
        /// </summary>
        /// <param name="other"></param>
        public int CompareTo(SiCScanObjectSubItemViewModel other)
        {
            // A null other sorts before this item. Equal SortIndex values compare as equal, so
            // their relative order is not defined by this comparison.
            return other == null ? 1 : this.SortIndex.CompareTo(other.SortIndex);
        }

        #endregion Functions private / internal
    }
}
