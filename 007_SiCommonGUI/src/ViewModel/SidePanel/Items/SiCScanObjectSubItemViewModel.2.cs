/*
 * View model for one sub item of a scan object in the side panel. It takes state from server
 * update messages and turns user actions into a reply object. Update applies each field of an
 * incoming SiSScanObjectInfo only when that field carries a real value. While it runs,
 * _isUpdateRunning stops command handlers from reporting changes. Context menu commands, clicks
 * and drag-and-drop commands store a one-shot request, set _hasChanges and raise ChangesOccurred.
 * GetItemForResponse then copies ItemInfo, writes those pending requests into the copy and resets
 * them, so each request goes out in one response only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.DragDrop;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// View model for a scan object sub item in a scan object item
    /// </summary>
    public class SiCScanObjectSubItemViewModel : SiCListItemInfoViewModel<SiSScanObjectInfo>, IComparable<SiCScanObjectSubItemViewModel>
    {
        /// <summary>
        /// Merges a partial update into this item: every field is optional and skipped when it
        /// holds its "unknown", "ignore", zero or empty value, so the server can send only what
        /// changed. The whole body runs with _isUpdateRunning set, and the finally block clears it
        /// even if a step throws, so commands are never left blocked.
        /// </summary>
        public override void Update(VelleVan.Consts.SiSScanObjectInfo updateInfo)
        {
            _isUpdateRunning = true;

            try
            {
                base.Update(updateInfo);

                // Nullable flags: no value means keep the current state, so a missing flag is not
                // read as false.
                if (updateInfo.m_tsIsMandatory.HasValue)
                {
                    IsMandatory = updateInfo.m_tsIsMandatory.Value;
                }

                if (updateInfo.m_tsCanDrag.HasValue)
                {
                    IsDragable = updateInfo.m_tsCanDrag.Value;
                }

                // Update display name only if new value exists.
                if (!string.IsNullOrEmpty(updateInfo.m_sDisplayName))          
                {
                    // needed for ignoring when new displayname check against subobjecttype in Scanobjectinfoadapterviewmodel, but unchecked against displayname.
                    if (!SiSStringTemplates.IsIgnore(updateInfo.m_sDisplayName))
                    {
                        // The new name is used as sent; the else branch instead rebuilds the name
                        // from the update info when the sender marked the name as ignored but did
                        // send a sub object type.
                        DisplayName = updateInfo.m_sDisplayName;
                    }
                    else if (updateInfo.m_eSubObjectType != SiESubObjectType.SESUBOBJECTTYPE_UNKNOWN)
                    {
                        // rebuild displayname based on incremented index
                        DisplayName = SiCScanObjectInfoAdapterViewModel.DescriptionGetter(updateInfo);
                    }

                }

                if (updateInfo.m_eSubObjectType != SiESubObjectType.SESUBOBJECTTYPE_UNKNOWN)
                {
                    // This check must run before SubObjectType is assigned below, so the icons are
                    // rebuilt only when the type really changes.
                    if (updateInfo.m_eSubObjectType != SubObjectType)
                    {
                        // The doubled braces leave a literal "{0}" in the string. For a main type
                        // MT this yields "IDI_MT_{0}", and the helper resolves that pattern
                        // together with the sub object type. _mainObjectType must therefore be set
                        // before the first type update.
                        var resourceName = $"IDI_{_mainObjectType}_{{0}}";
                        Icon = SiCSidePanelHelper.GetApplicationImageResource(resourceName, updateInfo.m_eSubObjectType);

                        resourceName = $"IDI_DragAndDrop_{_mainObjectType}_{{0}}";
                        DragIcon = SiCSidePanelHelper.GetApplicationImageResource(resourceName, updateInfo.m_eSubObjectType);
                        // Icon and DragIcon are plain auto-properties with no change notification,
                        // so the UI is notified here by hand.
                        OnPropertyChanged(nameof(Icon));
                        OnPropertyChanged(nameof(DragIcon));
                    }
                    SubObjectType = updateInfo.m_eSubObjectType;
                }

                // for Visbility check against a sub item's icon. if an Ignore is not present, update the status icon.
                if (updateInfo.m_eStatusIcon != SiEScanObjectAddonIcon.SSCANOBJECTADDONICON_UNKNOWN)
                {
                    // The status icon is replaced only when the update names a known addon icon;
                    // UNKNOWN keeps the current one.
                    StatusIcon = SiCScanObjectInfoAdapterViewModel.AddonIconGetter(updateInfo);
                }

                if (!SiSStringTemplates.IsIgnore(updateInfo.m_sId))
                {
                    // The setter writes straight into ItemInfo.m_sId, so later responses carry the
                    // new ID.
                    ItemID = updateInfo.m_sId;
                    
                    // itemID updated with its new IDs.
                }


                // update context menu only if new value different from 0 is delivered in update info
                // otherwise context menu will show empty menus
                if (updateInfo.m_uiContextOperations > 0)
                {
                    // The mask is stored in ItemInfo before the menu is refreshed. Reading
                    // ContextMenuItems builds the standard menu first if none exists yet, and
                    // ContextMenuUpdater then applies the mask to that collection.
                    ContextOperationsMask = updateInfo.m_uiContextOperations;
                    SiCScanObjectInfoAdapterViewModel.ContextMenuUpdater(ContextOperationsMask, ContextMenuItems);
                    OnPropertyChanged(nameof(ContextMenuItems));
                }

                // in case server sent update request with new drop/swap targets,
                // replace existing ones
                if (updateInfo.m_eDragAndDropListRequest == SiEScanObjectDropTargetsRequest.SESCANOBJECTDROPTARGETS_UPDATE)
                {
                    // update drop targets if list is present
                    if (updateInfo.m_aDragAndDropTargets?.Count > 0)
                    {
                        // The list from the update info is stored by reference, not copied. A null
                        // or empty list leaves the current targets in place, so an UPDATE cannot
                        // empty them; that takes CLEAR.
                        _allowedDropTargets = updateInfo.m_aDragAndDropTargets;
                    }

                    // update swap targets if list is present
                    if (updateInfo.m_aDragAndDropSwapTargets?.Count > 0)
                    {
                        _allowedSwapTargets = updateInfo.m_aDragAndDropSwapTargets;
                    }
                }
                else if (updateInfo.m_eDragAndDropListRequest == SiEScanObjectDropTargetsRequest.SESCANOBJECTDROPTARGETS_CLEAR)
                {
                    // CLEAR empties the current lists in place, so both allowed-target checks then
                    // return false until a later UPDATE brings new lists.
                    _allowedDropTargets?.Clear();
                    _allowedSwapTargets?.Clear();
                }
            }
            finally
            {
                _isUpdateRunning = false;
            }
        }

        /// <summary>
        /// Empties the menu collection but keeps it. Because ContextMenuItems rebuilds only when
        /// the field is null, the getter then returns this empty collection rather than a fresh
        /// standard menu.
        /// </summary>
        public void Cleanup()
        {
            _contextMenuItems?.Clear();
        }

        /// <summary>
        /// True only if the ID appears in the last drop-target list from the server; the match is
        /// ordinary, case-sensitive string equality. A null list or an unknown ID gives false.
        /// </summary>
        public bool IsDropTargetAllowed(string dropTargetID)
        {
            // check if there is allowed target for that 
            if (_allowedDropTargets != null && _allowedDropTargets.Contains(dropTargetID))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same rule as IsDropTargetAllowed, applied to the swap-target list.
        /// </summary>
        public bool IsSwapTargetAllowed(string swapTargetID)
        {
            // check if there is allowed swap target for that
            if (_allowedSwapTargets != null && _allowedSwapTargets.Contains(swapTargetID))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region event handler
        
        /// <summary>
        /// Callback in case a sub item is dragged
        /// </summary>
        /// <param name="sender">caller</param>
        /// <param name="e">additional data</param>
        public void OnDragDropItemDragStart(object sender, SiCDragDropEventArgs e)
        {
            // The handler can receive drag starts for any item, so it acts only when the dragged
            // object is this instance.
            var source = e.DragData as SiCScanObjectSubItemViewModel;
            if (source != this)
            {
                return;
            }
            
            // Marks that fresh target lists are needed; the next GetItemForResponse turns this
            // into a REQUEST, and the server answers with an UPDATE handled in Update.
            _dropTargetsUpdateRequired = true;

            _hasChanges = true;

            // The event is raised with null event args; subscribers only learn that this item has
            // something to send.
            ChangesOccurred?.Invoke(this, null);
        }
        
        /// <summary>
        /// Callback in case the dragged item is dropped
        /// </summary>
        /// <param name="sender">caller</param>
        /// <param name="e">additional data</param>
        public void OnDragDropItemDragEnd(object sender, SiCDragDropEventArgs e)
        {
            _ = e.DragData;

        }

        /// <summary>
        /// Callback in case the dragged item is dropped
        /// </summary>
        /// <param name="sender">The sender the drag and drop operation was dropped on</param>
        /// <param name="e">The drag and drop event data</param>
        public void OnDragDropItemDropped(object sender, SiCDragDropEventArgs e)
        {

        }
       
        /// <summary>
        /// Callback in case the contextmenu is closed
        /// </summary>
        public void OnContextMenuClosed()
        {
            // update standard context menu
            UpdateContextMenu(ContextOperationsMask);
            // UpdateContextMenu assigns the field directly without notification, so the binding is
            // told here that the collection was replaced.
            OnPropertyChanged(nameof(ContextMenuItems));

            // Closing the menu ends the drop interaction, so the hover highlight is reset.
            IsDragMouseOver = false;

            // With an empty source ID, GetItemForResponse will not attach a drag-and-drop
            // operation, but it will still reset any pending one, until a new source ID is set.
            SetDragAndDropSourceId(string.Empty);
        }
        
        #endregion event handler
        
        #region public methods
        
        /// <summary>
        /// Helper method to switch the context menu to be a drag and drop context menu
        /// </summary>
        /// <param name="isSwapAllowed">Flag to indicate if swapping is allowed or not</param>
        public void SwitchContextMenuToDragAndDropMenu(bool isSwapAllowed)
        {
            // A new collection replaces the standard menu; OnContextMenuClosed later builds the
            // standard menu again.
            _contextMenuItems = new ObservableCollection<SiCContextMenuItem>();

            // The updater must fill at least four entries, in the order copy, move, swap, cancel,
            // because the bindings below address indices 0 to 3 directly; fewer entries make the
            // indexer throw.
            SiCScanObjectInfoAdapterViewModel.DragAndDropContextMenuUpdater(isSwapAllowed, _contextMenuItems);

            // bind context menu items
            BindingOperations.SetBinding(_contextMenuItems[0], MenuItem.CommandProperty,
                new Binding(nameof(SubDragAndDropCopyCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            // Each binding uses this view model as its Source and binds by property name, so the
            // lazily created command is fetched when the binding resolves.
            BindingOperations.SetBinding(_contextMenuItems[1], MenuItem.CommandProperty,
                new Binding(nameof(SubDragAndDropMoveCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            BindingOperations.SetBinding(_contextMenuItems[2], MenuItem.CommandProperty,
                new Binding(nameof(SubDragAndDropSwapCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            BindingOperations.SetBinding(_contextMenuItems[3], MenuItem.CommandProperty,
                new Binding(nameof(SubDragAndDropCancelCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            // The field was set directly rather than through the property, so change notification
            // is raised here.
            OnPropertyChanged(nameof(ContextMenuItems));
        }

        /// <summary>
        /// Helper method to set the source ID of the dragged object
        /// </summary>
        /// <param name="id">The source ID</param>
        public void SetDragAndDropSourceId(string id)
        {
            // Stored for GetItemForResponse, which sends a drag-and-drop operation only when this
            // ID is neither null nor empty.
            _dragAndDropSourceId = id;
        }

        #endregion public methods

        #region public members

        /// <summary>
        /// Raised each time this item has a pending change for the server; handlers are expected to
        /// call GetItemForResponse, which clears _hasChanges.
        /// </summary>
        public event EventHandler ChangesOccurred;

        public string ItemID
        {
            // Backed directly by ItemInfo instead of a private field, so the value always matches
            // the object that GetItemForResponse copies.
            get => ItemInfo.m_sId;
            private set
            {
                SetField(ref ItemInfo.m_sId, value, nameof(ItemID));
            }
        }

        public uint ContextOperationsMask
        {
            // The bit mask of offered context operations, stored in ItemInfo. GetItemForResponse
            // overwrites it in the copy with the single requested operation, or 0.
            get => ItemInfo.m_uiContextOperations;
            private set
            {
                SetField(ref ItemInfo.m_uiContextOperations, value, nameof(ContextOperationsMask));
            }
        }

        /// <summary>
        /// Set only inside Update when the sub object type changes, together with a manual change
        /// notification.
        /// </summary>
        public ImageSource Icon { get; private set; }
        
        public ImageSource DragIcon { get; private set; }

        public ImageSource StatusIcon
        {
            // Replaced only by updates that carry a known addon icon.
            get => _statusIcon;
            private set
            {
                SetField(ref _statusIcon, value, nameof(StatusIcon));
            }
        }

        public SiESubObjectType SubObjectType
        {
            // Read by Update to tell whether the icons must be rebuilt.
            get => _subObjectType;
            private set
            {
                SetField(ref _subObjectType, value, nameof(SubObjectType));
            }
        }

        public SiEMainObjectType MainObjectType
        {
            // Used to build the icon resource names in Update; the setter is public, so the owner
            // can set it before any type update arrives.
            get => _mainObjectType;
            set
            {
                SetField(ref _mainObjectType, value, nameof(MainObjectType));
            }
        }

        /// <summary>
        /// True from any reported user action until GetItemForResponse sends it.
        /// </summary>
        public bool HasChanges => _hasChanges;

        /// <summary>
        /// Null until the first click request; true while a selection waits to be sent; false after
        /// it was sent.
        /// </summary>
        public bool? IsSelectRequested => _isSelectRequested;

        #region command properties

        public ICommand SubClickCommand
        {
            get
            {
                // Each command is created on first access and cached, so every binding gets the
                // same instance.
                if (_subClickCommand == null)
                {
                    _subClickCommand = new SiCRelayCommand(ExecuteSubClickCommand);
                }

                return _subClickCommand;
            } 
        }

        private void ExecuteSubClickCommand(object obj)
        {
            // A click on an already selected item requests nothing.
            if (IsSelected)
                return;

            // The request is stored even during an update, so the next response still reports the
            // selection; only the change event is held back.
            _isSelectRequested = true;

            // avoid return of changed response based on information from the server
            if (_isUpdateRunning)
                return;

            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubCutCommand
        {
            get
            {
                if (_subCutCommand == null)
                {
                    _subCutCommand = new SiCRelayCommand(ExecuteSubCutCommand);
                }

                return _subCutCommand;
            } 
        }

        /// <summary>
        /// The context operation handlers below follow one pattern. Each is ignored while an update
        /// runs, and each stores one operation that replaces any request not yet sent. The next
        /// response sends only the latest request as the mask value.
        /// </summary>
        private void ExecuteSubCutCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            // Only one context operation is kept; a later command before GetItemForResponse
            // replaces this one.
            _operationRequested = SiEScanObjectContextOperation.SISCANOBJECTCONTEXT_CUT;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubCopyCommand
        {
            get
            {
                if (_subCopyCommand == null)
                {
                    _subCopyCommand = new SiCRelayCommand(ExecuteSubCopyCommand);
                }

                return _subCopyCommand;
            } 
        }

        private void ExecuteSubCopyCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _operationRequested = SiEScanObjectContextOperation.SISCANOBJECTCONTEXT_COPY;
            _hasChanges = true;
            
            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubPasteCommand
        {
            get
            {
                if (_subPasteCommand == null)
                {
                    _subPasteCommand = new SiCRelayCommand(ExecuteSubPasteCommand);
                }

                return _subPasteCommand;
            } 
        }

        private void ExecuteSubPasteCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _operationRequested = SiEScanObjectContextOperation.SISCANOBJECTCONTEXT_PASTE;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubSwapCommand
        {
            get
            {
                if (_subSwapCommand == null)
                {
                    _subSwapCommand = new SiCRelayCommand(ExecuteSubSwapCommand);
                }

                return _subSwapCommand;
            } 
        }

        private void ExecuteSubSwapCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _operationRequested = SiEScanObjectContextOperation.SISCANOBJECTCONTEXT_SWAP;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubDeleteObjectCommand
        {
            get
            {
                if (_subDeleteObjectCommand == null)
                {
                    _subDeleteObjectCommand = new SiCRelayCommand(ExecuteSubDeleteObjectCommand);
                }

                return _subDeleteObjectCommand;
            } 
        }

        private void ExecuteSubDeleteObjectCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _operationRequested = SiEScanObjectContextOperation.SISCANOBJECTCONTEXT_DELETEOBJECT;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubDeleteScanDataCommand
        {
            get
            {
                if (_subDeleteScanDataCommand == null)
                {
                    _subDeleteScanDataCommand = new SiCRelayCommand(ExecuteSubDeleteScanDataCommand);
                }

                return _subDeleteScanDataCommand;
            } 
        }

        private void ExecuteSubDeleteScanDataCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _operationRequested = SiEScanObjectContextOperation.SISCANOBJECTCONTEXT_DELETESCANDATA;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubDragAndDropCopyCommand
        {
            get
            {
                if (_subDragAndDropCopyCommand == null)
                {
                    _subDragAndDropCopyCommand = new SiCRelayCommand(ExecuteSubDragAndDropCopyCommand);
                }

                return _subDragAndDropCopyCommand;
            }
        }

        /// <summary>
        /// The drag-and-drop handlers store the operation in its own field, separate from the
        /// context operation. GetItemForResponse sends it only together with a non-empty source ID.
        /// </summary>
        private void ExecuteSubDragAndDropCopyCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.SISCANOBJECTDRAGANDDROP_COPY;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubDragAndDropMoveCommand
        {
            get
            {
                if (_subDragAndDropMoveCommand == null)
                {
                    _subDragAndDropMoveCommand = new SiCRelayCommand(ExecuteSubDragAndDropMoveCommand);
                }

                return _subDragAndDropMoveCommand;
            }
        }

        private void ExecuteSubDragAndDropMoveCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.SISCANOBJECTDRAGANDDROP_MOVE;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        public ICommand SubDragAndDropSwapCommand
        {
            get
            {
                if (_subDragAndDropSwapCommand == null)
                {
                    _subDragAndDropSwapCommand = new SiCRelayCommand(ExecuteSubDragAndDropSwapCommand);
                }

                return _subDragAndDropSwapCommand;
            }
        }

        private void ExecuteSubDragAndDropSwapCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.SISCANOBJECTDRAGANDDROP_SWAP;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }
		
        public ICommand SubDragAndDropCancelCommand
        {
            get
            {
                if (_subDragAndDropCancelCommand == null)
                {
                    _subDragAndDropCancelCommand = new SiCRelayCommand(ExecuteSubDragAndDropCancelCommand);
                }

                return _subDragAndDropCancelCommand;
            }
        }

        private void ExecuteSubDragAndDropCancelCommand(object obj)
        {
            if (_isUpdateRunning)
                return;

            // Cancel is kept as an operation, not as a reset, so the server is told that the drop
            // was cancelled.
            _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.SISCANOBJECTDRAGANDDROP_CANCEL;
            _hasChanges = true;

            ChangesOccurred?.Invoke(this, null);
        }

        #endregion command properties
        
        /// <summary>
        /// Flag to indicate if the sub item is mandatory
        /// </summary>
        public bool IsMandatory
        {
            get => _isMandatory;
            private set => SetField(ref _isMandatory, value, nameof(IsMandatory));
        }

        public bool IsDragable
        {
            get => _isDragable;
            private set
            {
                SetField(ref _isDragable, value, nameof(IsDragable));
            }
        }

        public bool IsDragMouseOver
        {
            get => _isDragMouseOver;
            set
            {
                // The change-notification call runs only when SetField reports that the value
                // actually changed.
                if (SetField(ref _isDragMouseOver, value, nameof(IsDragMouseOver)))
                {
                    OnPropertyChanged(nameof(IsDragMouseOver));
                }
            }
        }

        public bool IsSeparatorVisible
        {
            get => _isSeparatorVisible;
            set
            {
                // Notification is raised only when SetField reports an actual change.
                if (SetField(ref _isSeparatorVisible, value, nameof(IsSeparatorVisible)))
                {
                    OnPropertyChanged(nameof(IsSeparatorVisible));
                }
            }
        }

        public string DisplayName
        {
            // Set only from Update, either as sent or rebuilt from the update info.
            get => _displayName;
            private set
            {
                SetField(ref _displayName, value, nameof(DisplayName));
            }
        }

        public ObservableCollection<SiCContextMenuItem> ContextMenuItems
        {
            get
            {
                // Builds the standard menu with mask 0 on first access; the entries are then
                // adjusted when an update delivers a non-zero mask.
                if (_contextMenuItems == null)
                    UpdateContextMenu();

                return _contextMenuItems;
            }

            private set
            {
                SetField(ref _contextMenuItems, value, nameof(ContextMenuItems));
            }
        }

        #endregion public properties
        
        #region private members

        /// <summary>
        /// Both lists start empty, not null, so target checks return false until the server sends
        /// targets.
        /// </summary>
        private List<string> _allowedDropTargets = new List<string>();
        private List<string> _allowedSwapTargets = new List<string>();
        /// <summary>
        /// True only while Update runs; the command handlers check it to avoid reporting changes
        /// that come from the server's own data.
        /// </summary>
        private bool _isUpdateRunning;

        private bool _hasChanges;
        private bool? _isSelectRequested;
        /// <summary>
        /// Null means no context operation is waiting to be sent.
        /// </summary>
        private SiEScanObjectContextOperation? _operationRequested;
        /// <summary>
        /// A one-shot value that GetItemForResponse resets to NONE once it has handled it.
        /// </summary>
        private SiEScanObjectDragAndDropOperation _dragAndDropOperationRequested;

        /// <summary>
        /// Set when this item starts being dragged; sent once as a target-list request, then
        /// cleared.
        /// </summary>
        private bool _dropTargetsUpdateRequired;
        
        private bool _isMandatory;

        private bool _isDragable;
        private bool _isDragMouseOver;
        
        private bool _isSeparatorVisible;
        
        private string _displayName;
        private string _dragAndDropSourceId;

        private ImageSource _statusIcon;

        private SiESubObjectType _subObjectType;
        private SiEMainObjectType _mainObjectType;
        
        private ObservableCollection<SiCContextMenuItem> _contextMenuItems;

        private SiCRelayCommand _subClickCommand;
        private SiCRelayCommand _subCutCommand;
        private SiCRelayCommand _subCopyCommand;
        private SiCRelayCommand _subPasteCommand;
        private SiCRelayCommand _subSwapCommand;
        private SiCRelayCommand _subDeleteObjectCommand;
        private SiCRelayCommand _subDeleteScanDataCommand;
        private SiCRelayCommand _subDragAndDropCopyCommand;
        private SiCRelayCommand _subDragAndDropMoveCommand;
        private SiCRelayCommand _subDragAndDropSwapCommand;
        private SiCRelayCommand _subDragAndDropCancelCommand;

        #endregion private members

        /// <summary>
        /// Passes the info to the base class, which keeps it as ItemInfo; the properties backed by
        /// ItemInfo read and write that object.
        /// </summary>
        public SiCScanObjectSubItemViewModel(SiSScanObjectInfo listItemInfo) : base(listItemInfo)
        {
        }

        public int CompareTo(SiCScanObjectSubItemViewModel other)
        {
            // Orders by SortIndex; a null other makes this instance the greater one, so nulls sort
            // first. Example: SortIndex 2 against 5 gives a negative result, so the item with 2
            // comes first.
            return other == null
                ? 1
                : Comparer<int>.Default.Compare(SortIndex, other.SortIndex);
        }

        /// <summary>
        /// Helper method to get the attached object info to be sent to Cerec
        /// </summary>
        /// <returns>The info object</returns>
        internal SiSScanObjectInfo GetItemForResponse()
        {
            // clone object to send back to Cerec (with changed IsSelected flag)
            var itemForResponse = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            // The copy is marked as a response; ItemInfo itself keeps its original message action.
            itemForResponse.eMsgAction = SiEMessageAction.SIMESSAGEACTION_RESPONSE;

            // The ID is taken again from the live ItemInfo after the copy, so the copy carries the
            // current ID.
            itemForResponse.m_sId = ItemInfo.m_sId;

            // for response change select flag if it was set by touch GUI before reseting it
            if (_isSelectRequested == true)
            {
                // The copy reports the selection once, and the flag moves to false so later
                // responses do not repeat it.
                itemForResponse.isSelected = true;
                _isSelectRequested = false;
            }

            // for response set operation flags
            itemForResponse.m_uiContextOperations = 0;
            if (_operationRequested != null)
            {
                // One operation enum value, cast to uint, replaces the bit mask in the copy; it is
                // 0 when nothing was requested.
                itemForResponse.m_uiContextOperations = (uint)_operationRequested.Value;

                // reset to none
                _operationRequested = null;
            }

            // add drag and drop responses
            if (_dragAndDropOperationRequested != SiEScanObjectDragAndDropOperation.SISCANOBJECTDRAGANDDROP_NONE)
            {
                // Without a source ID the operation is dropped, but it is still reset below, so it
                // is never sent later.
                if (_dragAndDropSourceId != null && _dragAndDropSourceId != string.Empty)
                {
                    itemForResponse.m_eDragAndDropOperation = _dragAndDropOperationRequested;
                    itemForResponse.m_sDragAndDropSourceId = _dragAndDropSourceId;
                }

                // reset to none
                _dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.SISCANOBJECTDRAGANDDROP_NONE;
                // The source ID is reset with the operation, so a later drop must set a new one.
                _dragAndDropSourceId = string.Empty;
            }

            if (_dropTargetsUpdateRequired)
            {
                // Asks the server for new drop and swap targets. The flag is cleared right after
                // this check, so the request goes out once per drag start.
                itemForResponse.m_eDragAndDropListRequest = SiEScanObjectDropTargetsRequest.SESCANOBJECTDROPTARGETS_REQUEST;
            }
            _dropTargetsUpdateRequired = false;

            // Clears the pending state because everything requested has now been written into the
            // returned copy.
            _hasChanges = false;

            return itemForResponse;
        }

        /// <summary>
        /// Replaces the menu collection with the standard menu for the given mask. The mask
        /// defaults to 0 for the lazy build in the ContextMenuItems getter.
        /// </summary>
        private void UpdateContextMenu(uint contextOperationsMask = 0)
        {
            _contextMenuItems = new ObservableCollection<SiCContextMenuItem>();

            // The updater must provide at least six entries in a fixed order, because indices 0 to
            // 5 are bound below: cut, copy, paste, swap, delete scan data, delete object. Note
            // that index 4 is delete scan data and index 5 is delete object.
            SiCScanObjectInfoAdapterViewModel.ContextMenuUpdater(contextOperationsMask, _contextMenuItems);

            // bind context menu items
            BindingOperations.SetBinding(_contextMenuItems[0], MenuItem.CommandProperty,
                new Binding(nameof(SubCutCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            BindingOperations.SetBinding(_contextMenuItems[1], MenuItem.CommandProperty,
                new Binding(nameof(SubCopyCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            BindingOperations.SetBinding(_contextMenuItems[2], MenuItem.CommandProperty,
                new Binding(nameof(SubPasteCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            BindingOperations.SetBinding(_contextMenuItems[3], MenuItem.CommandProperty,
                new Binding(nameof(SubSwapCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            BindingOperations.SetBinding(_contextMenuItems[4], MenuItem.CommandProperty,
                new Binding(nameof(SubDeleteScanDataCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

            // The last entry, index 5, gets the delete object command. The method sends no change
            // notification itself; OnContextMenuClosed raises it, and the lazy getter returns the
            // new field directly.
            BindingOperations.SetBinding(_contextMenuItems[5], MenuItem.CommandProperty,
                new Binding(nameof(SubDeleteObjectCommand))
                {
                    Source = this,
                    Mode = BindingMode.OneWay
                });

        }
    }
}
