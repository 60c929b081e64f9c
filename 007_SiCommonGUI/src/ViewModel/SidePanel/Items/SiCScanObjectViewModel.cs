using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.DragDrop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// This class represents scan objects
	/// </summary>
	public class SiCScanObjectViewModel : SiCSidePanelItemViewModel
	{
		#region Fields

		/// <summary>
		/// List of targets that are allowed to drop this item onto.
		/// </summary>
		private List<string> _allowedDropTargets = new List<string>();

		/// <summary>
		/// List of targets that are allowed to swap with this item.
		/// </summary>
		private List<string> _allowedSwapTargets = new List<string>();

		/// <summary>
		/// Controls the expand and collapse mechanism of elements. If true, the list of subitems will be shown
		/// </summary>
		private bool _isExpanded = true;

		/// <summary>
		/// Collection of sub items
		/// </summary>
		private ObservableCollection<SiCScanObjectSubItemViewModel> _subItems;

		/// <summary>
		/// View of sub item collection
		/// </summary>
		private ListCollectionView _subItemsView;

		/// <summary>
		/// Indicates whether the item is updated by the selection list manager
		/// </summary>
		private bool _isUpdateRunning;

		/// <summary>
		/// Indicates whether one of the items is selected
		/// </summary>
		private bool _subItemSelected;

		/// <summary>
		/// That is true if this viewmodel represents an ObjectListItem
		/// </summary>
		private readonly bool _isObjectListItem;

		/// <summary>
		/// Is this item mandatory?
		/// </summary>
		private bool _isMandatory;

		/// <summary>
		/// Controls the visibility of the expand and collapse buttons
		/// </summary>
		private bool _areSubItemsVisible;

		/// <summary>
		/// Holds the parent type needed for special item displaying
		/// </summary>
		private SiEMainObjectType _mainObjectType = SiEMainObjectType.SI_MO_INV;

		/// <summary>
		/// Display name
		/// </summary>
		private string _displayName;

		/// <summary>
		/// Demand a drag action for this item
		/// </summary>
		private bool _isDragable;

		/// <summary>
		/// The id of the drag and drop source item.
		/// </summary>
		private string _dragAndDropSourceId;

		/// <summary>
		/// The source (add on) of this object.
		/// Can be empty if no add on defined this item.
		/// </summary>
		private ImageSource _statusIcon;

		/// <summary>
		/// The context menu items of this object.
		/// </summary>
		private ObservableCollection<SiCContextMenuItem> _contextMenuItems;

		/// <summary>
		/// Command to perform the click operation.
		/// </summary>
		private SiCRelayCommand _clickCommand;

		/// <summary>
		/// Command to perform the ExpandCollapse-operation.
		/// </summary>
		private SiCRelayCommand _expandCollapseCommand;

		/// <summary>
		/// Command to perform the RightClickExpandCollapse-operation.
		/// </summary>
		private SiCRelayCommand _rightClickExpandCollapseCommand;

		/// <summary>
		/// Command to execute the cut operation.
		/// </summary>
		private SiCRelayCommand _cutCommand;

		/// <summary>
		/// Command to execute the copy operation.
		/// </summary>
		private SiCRelayCommand _copyCommand;

		/// <summary>
		/// Command to execute the paste operation.
		/// </summary>
		private SiCRelayCommand _pasteCommand;

		/// <summary>
		/// Command to execute the swap operation.
		/// </summary>
		private SiCRelayCommand _swapCommand;

		/// <summary>
		/// Command to execute the delete scan object operation.
		/// </summary>
		private SiCRelayCommand _deleteObjectCommand;

		/// <summary>
		/// Command to execute the delete scan data operation.
		/// </summary>
		private SiCRelayCommand _deleteScanDataCommand;

		/// <summary>
		/// Command to execute the drag and drop copy operation.
		/// </summary>
		private SiCRelayCommand _dragAndDropCopyCommand;

		/// <summary>
		/// Command to execute the drag and drop move operation.
		/// </summary>
		private SiCRelayCommand _dragAndDropMoveCommand;

		/// <summary>
		/// Command to execute the drag and drop swap operation.
		/// </summary>
		private SiCRelayCommand _dragAndDropSwapCommand;

		/// <summary>
		/// Command to execute the drag and drop cancel operation.
		/// </summary>
		private SiCRelayCommand _dragAndDropCancelCommand;

		/// <summary>
		/// Holds the global con operations mask which is needed for the selection list response.
		/// </summary>
		private uint _contextOperationsMask = 0;

		/// <summary>
		/// All main object list items, which are currently selected
		/// </summary>
		private static Collection<SiCScanObjectViewModel> _scanObjectList;

		/// <summary>
		/// Demand a drag action for this item
		/// </summary>
		private bool _isDragMouseOver;

		/// <summary>
		/// Controls the visibility of the separator line on top of the item
		/// </summary>
		private bool _isSeparatorVisible;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets if an expand button is visible
		/// </summary>
		public bool AreSubItemsVisible
		{
			get { return _areSubItemsVisible; }
			private set
			{
				SetField(ref _areSubItemsVisible, value);
			}
		}

		/// <summary>
		/// Gets if the sub items need to be visible.
		/// </summary>
		public bool IsExpanded
		{
			get { return _isExpanded; }
			private set
			{
				SetField(ref _isExpanded, value);
			}
		}

		/// <summary>
		/// Gets if the item is mandatory
		/// </summary>
		public bool IsMandatory
		{
			get { return _isMandatory; }
			private set
			{
				SetField(ref _isMandatory, value);
			}
		}

		/// <summary>
		/// Is user allowed to drag this item
		/// </summary>
		public bool IsDragable
		{
			get { return _isDragable; }
			private set
			{
				SetField(ref _isDragable, value);
			}
		}

		/// <summary>
		/// Gets if a drag and drop element is currently dragged above this button
		/// </summary>
		public bool IsDragMouseOver
		{
			get { return _isDragMouseOver; }
			set
			{
				if (SetField(ref _isDragMouseOver, value))
				{
					OnPropertyChanged(nameof(IsDragMouseOver));
				}
			}
		}

		/// <summary>
		/// Gets if the separator line on top of the item is visible
		/// </summary>
		public bool IsSeparatorVisible
		{
			get { return _isSeparatorVisible; }
			set
			{
				if (SetField(ref _isSeparatorVisible, value))
				{
					OnPropertyChanged(nameof(IsSeparatorVisible));
				}
			}
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		public string DisplayName
		{
			get { return _displayName; }
			private set
			{
				SetField(ref _displayName, value);
			}
		}

		/// <summary>
		/// Gets the icon of the item
		/// </summary>
		public ImageSource Icon { get; private set; }

		/// <summary>
		/// Gets the drag icon of the item
		/// </summary>
		public ImageSource DragIcon { get; private set; }

		/// <summary>
		/// Gets the source (add on) of this object.
		/// Can be empty if no add on defined this item.
		/// </summary>
		public ImageSource StatusIcon
		{
			get { return _statusIcon; }
			private set
			{
				SetField(ref _statusIcon, value);
			}
		}

		/// <summary>
		/// Gets the type of the parent of this item
		/// </summary>
		public SiEMainObjectType MainObjectType
		{
			get { return _mainObjectType; }
			private set
			{
				SetField(ref _mainObjectType, value);
			}
		}

		/// <summary>
		/// Is a sub item selected
		/// </summary>
		public bool SubItemSelected
		{
			get { return _subItemSelected; }
			private set
			{
				SetField(ref _subItemSelected, value);
			}
		}

		/// <summary>
		/// Holds the global context menu operations.
		/// </summary>
		public uint ContextOperationsMask
		{
			get
			{
				return _contextOperationsMask;
			}
			private set
			{
				SetField(ref _contextOperationsMask, value);
			}
		}

		/// <summary>
		/// Gets the context menu items
		/// </summary>
		public ObservableCollection<SiCContextMenuItem> ContextMenuItems
		{
			get
			{
				// to prevent the creation until it is needed
				if (_contextMenuItems == null)
				{
					UpdateContextMenu();
				}

				return _contextMenuItems;
			}
			set
			{
				SetField(ref _contextMenuItems, value);
			}
		}

		/// <summary>
		/// Gets the view of sub items
		/// </summary>
		public ListCollectionView SubItemsView
		{
			get { return _subItemsView; }
			private set
			{
				SetField(ref _subItemsView, value);
			}
		}

		/// <summary>
		/// Gets the command to perform the handle click an item operation.
		/// </summary>
		public ICommand ClickCommand
		{
			get
			{
				if (_clickCommand == null)
				{
					_clickCommand = new SiCRelayCommand(ExecuteClickCommand);
				}

				return _clickCommand;
			}
		}

		/// <summary>
		/// Execute Click command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteClickCommand(object obj)
		{
			// A click is sent when the item is not yet checked, or when it is checked but a sub
			// item holds the selection, so clicking the main item moves selection back from the
			// sub item to it; a click on an already selected main item with no selected sub item
			// sends nothing.
			if (Adapter.IsChecked != true || SubItemSelected)
			{
				SendResponse(true);
			}
		}

		/// <summary>
		/// Gets the command to perform the handle right click an expander item operation.
		/// </summary>
		public ICommand RightClickExpandCollapseCommand
		{
			get
			{
				if (_rightClickExpandCollapseCommand == null)
				{
					_rightClickExpandCollapseCommand = new SiCRelayCommand(ExecuteRightClickExpandCollapseCommand);
				}

				return _rightClickExpandCollapseCommand;
			}
		}

		/// <summary>
		/// Execute RightClickExpandCollapse command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteRightClickExpandCollapseCommand(object obj)
		{
			// this is just for making sure the default evaluation of the right mouse button will be avoided
			// this method should always be empty because the right mouse button should NOT select the item
			// the context menu opens immediately
		}

		/// <summary>
		/// Gets the command to perform the handle expand/collapse an item operation.
		/// </summary>
		public ICommand ExpandCollapseCommand
		{
			get
			{
				if (_expandCollapseCommand == null)
				{
					_expandCollapseCommand = new SiCRelayCommand(ExecuteExpandCollapseCommand);
				}

				return _expandCollapseCommand;
			}
		}

		/// <summary>
		/// Execute ExpandCollapse command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteExpandCollapseCommand(object obj)
		{
			if (AreSubItemsVisible)
			{
				IsExpanded = !IsExpanded;
			}
		}

		/// <summary>
		/// Gets the command to execute the cut operation.
		/// </summary>
		public ICommand CutCommand
		{
			get
			{
				if (_cutCommand == null)
				{
					_cutCommand = new SiCRelayCommand(ExecuteCutCommand);
				}

				return _cutCommand;
			}
		}

		/// <summary>
		/// Execute Cut command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteCutCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, SiEScanObjectContextOperation.SI_SO_OPR_BIT_CUT);
		}

		/// <summary>
		/// Gets the command to execute the copy operation.
		/// </summary>
		public ICommand CopyCommand
		{
			get
			{
				if (_copyCommand == null)
				{
					_copyCommand = new SiCRelayCommand(ExecuteCopyCommand);
				}

				return _copyCommand;
			}
		}

		/// <summary>
		/// Execute Copy command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteCopyCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, SiEScanObjectContextOperation.SI_SO_OPR_BIT_COPY);
		}

		/// <summary>
		/// Gets the command to execute the paste operation.
		/// </summary>
		public ICommand PasteCommand
		{
			get
			{
				if (_pasteCommand == null)
				{
					_pasteCommand = new SiCRelayCommand(ExecutePasteCommand);
				}

				return _pasteCommand;
			}
		}

		/// <summary>
		/// Execute Paste command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecutePasteCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, SiEScanObjectContextOperation.SI_SO_OPR_BIT_PASTE);
		}

		/// <summary>
		/// Gets the command to execute the swap operation.
		/// </summary>
		public ICommand SwapCommand
		{
			get
			{
				if (_swapCommand == null)
				{
					_swapCommand = new SiCRelayCommand(ExecuteSwapCommand);
				}

				return _swapCommand;
			}
		}

		/// <summary>
		/// Execute Swap command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteSwapCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, SiEScanObjectContextOperation.SI_SO_OPR_BIT_SWAP);
		}

		/// <summary>
		/// Gets the command to execute the delete object operation.
		/// </summary>
		public ICommand DeleteObjectCommand
		{
			get
			{
				if (_deleteObjectCommand == null)
				{
					_deleteObjectCommand = new SiCRelayCommand(ExecuteDeleteObjectCommand);
				}

				return _deleteObjectCommand;
			}
		}

		/// <summary>
		/// Execute Delete Object command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteDeleteObjectCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, SiEScanObjectContextOperation.SI_SO_OPR_BIT_DEL_OBJECT);
		}

		/// <summary>
		/// Gets the command to execute the delete scan data operation.
		/// </summary>
		public ICommand DeleteScanDataCommand
		{
			get
			{
				if (_deleteScanDataCommand == null)
				{
					_deleteScanDataCommand = new SiCRelayCommand(ExecuteDeleteScanDataCommand);
				}

				return _deleteScanDataCommand;
			}
		}

		/// <summary>
		/// Execute Delete Scan Data command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteDeleteScanDataCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, SiEScanObjectContextOperation.SI_SO_OPR_BIT_DEL_SCANDATA);
		}

		/// <summary>
		/// Gets the command to execute the drag and drop copy operation.
		/// </summary>
		public ICommand DragAndDropCopyCommand
		{
			get
			{
				if (_dragAndDropCopyCommand == null)
				{
					_dragAndDropCopyCommand = new SiCRelayCommand(ExecuteDragAndDropCopyCommand);
				}

				return _dragAndDropCopyCommand;
			}
		}

		/// <summary>
		/// Execute Drag And Drop Copy command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteDragAndDropCopyCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, null, SiEScanObjectDragAndDropOperation.SI_SO_DND_OPR_COPY);
		}

		/// <summary>
		/// Gets the command to execute the drag and drop move operation.
		/// </summary>
		public ICommand DragAndDropMoveCommand
		{
			get
			{
				if (_dragAndDropMoveCommand == null)
				{
					_dragAndDropMoveCommand = new SiCRelayCommand(ExecuteDragAndDropMoveCommand);
				}

				return _dragAndDropMoveCommand;
			}
		}

		/// <summary>
		/// Execute Drag And Drop Move command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteDragAndDropMoveCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, null, SiEScanObjectDragAndDropOperation.SI_SO_DND_OPR_MOVE);
		}

		/// <summary>
		/// Gets the command to execute the drag and drop swap operation.
		/// </summary>
		public ICommand DragAndDropSwapCommand
		{
			get
			{
				if (_dragAndDropSwapCommand == null)
				{
					_dragAndDropSwapCommand = new SiCRelayCommand(ExecuteDragAndDropSwapCommand);
				}

				return _dragAndDropSwapCommand;
			}
		}

		/// <summary>
		/// Execute Drag And Drop Swap command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteDragAndDropSwapCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, null, SiEScanObjectDragAndDropOperation.SI_SO_DND_OPR_SWAP);
		}

		/// <summary>
		/// Gets the command to execute the drag and drop cancel operation.
		/// </summary>
		public ICommand DragAndDropCancelCommand
		{
			get
			{
				if (_dragAndDropCancelCommand == null)
				{
					_dragAndDropCancelCommand = new SiCRelayCommand(ExecuteDragAndDropCancelCommand);
				}

				return _dragAndDropCancelCommand;
			}
		}


		/// <summary>
		/// Execute Drag And Drop Cancel command method
		/// </summary>
		/// <param name="obj">parameter defined in XML</param>
		private void ExecuteDragAndDropCancelCommand(object obj)
		{
			if (_isUpdateRunning == true)
				return;             // avoid sending wrong response at an update is running

			SendResponse(null, null, SiEScanObjectDragAndDropOperation.SI_SO_DND_OPR_CANCEL);
		}

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="adapter">adpter class for item mapping</param>
		/// <param name="isObjectListItem">true if it represents the main scan object</param>
		public SiCScanObjectViewModel(SiIListItemInfoAdapterViewModel adapter, bool isObjectListItem) : base(adapter)
		{
			_isObjectListItem = isObjectListItem;
			if (isObjectListItem)
			{
				_subItems = new ObservableCollection<SiCScanObjectSubItemViewModel>();
				_subItems.CollectionChanged += SubItemsCollectionChanged;
				SubItemsView = new ListCollectionView(_subItems);
				SiCSidePanelHelper.InitializeCollectionView<SiCScanObjectSubItemViewModel>(SubItemsView, item => item.IsVisible, new[] { nameof(SiCScanObjectSubItemViewModel.IsVisible) }, new[] { "SortIndex" });

				_scanObjectList = _scanObjectList ?? new Collection<SiCScanObjectViewModel>();
				_scanObjectList.Add(this);
			}
		}

		/// <summary>
		/// Update the item with the values of the update info
		/// </summary>
		/// <param name="updateInfo">update info to update</param>
		public override void Update(SiSListItemInfoBase updateInfo)
		{
			// Set before anything else so that every command handler, SubItem_ChangesOccured and
			// SendResponse stay silent while incoming data is applied; the finally block clears it
			// even when an update throws.
			_isUpdateRunning = true;

			try
			{
				// select correctly
				if (updateInfo.isSelected == true && _isObjectListItem)
				{
					PrepareSingleSelectionMainItem();

					// A newly selected main item opens only when it has visible sub items to show.
					IsExpanded = AreSubItemsVisible;
				}

				base.Update(updateInfo);

				// The cast result is dereferenced without a null check, so updateInfo must be a
				// SiSScanObjectInfo here.
				var scanObjectInfo = updateInfo as SiSScanObjectInfo;

				// Nullable flags are tri-state: null means the sender leaves the current value
				// unchanged.
				if (scanObjectInfo.m_tsIsMandatory.HasValue)
				{
					IsMandatory = scanObjectInfo.m_tsIsMandatory.Value;
				}

				if (scanObjectInfo.m_tsCanDrag.HasValue)
				{
					IsDragable = scanObjectInfo.m_tsCanDrag.Value;
				}
				
				// load display name
				if (!string.IsNullOrEmpty(scanObjectInfo.m_sDisplayName))
				{
					// A display name flagged by SiSStringTemplates.IsIgnore is computed by
					// DescriptionGetter rather than shown as it stands, and only for items with a
					// valid main object type; an empty name keeps the current one.
					if (!SiSStringTemplates.IsIgnore(scanObjectInfo.m_sDisplayName))
					{
						DisplayName = scanObjectInfo.m_sDisplayName;
					}
					else
					{
						// The display name is flagged to be calculated. Call the calculation callback
						// if the information item is used by this adapter view model.
						if (scanObjectInfo.m_eMainObjectType != SiEMainObjectType.SI_MO_INV)
						{
							DisplayName = SiCScanObjectInfoAdapterViewModel.DescriptionGetter(scanObjectInfo);
						}
					}
				}

				// load icon and drag icon
				if (scanObjectInfo.m_eMainObjectType != SiEMainObjectType.SI_MO_INV)                // set icon only if item valid
				{
					// Icons are reloaded only on main items and only when the type differs from
					// the stored one, because MainObjectType is assigned just below; swapping
					// these two steps would stop the icons from ever loading.
					if (_isObjectListItem && scanObjectInfo.m_eMainObjectType != MainObjectType)
					{
						// the sub objects need dedicate main object icons to distinct operation within drag and drop
						// e.g. an upper tooth cannot be moved to a lower tooth region
						Icon = SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}", scanObjectInfo.m_eMainObjectType);
						DragIcon = SiCSidePanelHelper.GetApplicationImageResource("IDI_DragAndDrop_{0}", scanObjectInfo.m_eMainObjectType);

						// Icon and DragIcon are auto-properties without change notification, so
						// the binding is told explicitly.
						OnPropertyChanged(nameof(Icon));
						OnPropertyChanged(nameof(DragIcon));
					}

					// store the type of the parent to be able to distinct object by drag and drop
					MainObjectType = scanObjectInfo.m_eMainObjectType;
				}

				// load scan object source
				if (scanObjectInfo.m_eStatusIcon != SiEScanObjectAddonIcon.SI_SC_OBJ_ADDON_BIT_NONE)
				{
					// load Icon
					StatusIcon = SiCScanObjectInfoAdapterViewModel.AddonIconGetter(scanObjectInfo);
				}

				// load context menu
				if (scanObjectInfo.m_uiContextOperations > 0)
				{
					ContextOperationsMask = scanObjectInfo.m_uiContextOperations;
					UpdateContextMenu(ContextOperationsMask);
					OnPropertyChanged(nameof(ContextMenuItems));
				}

				// The visible count is taken before sub items change, so the item can tell whether
				// it went from none visible to some visible.
				int visibleSubElements = (_subItems == null) ? 0 : _subItems.Count(elem => elem.IsVisible);

				if (scanObjectInfo?.m_aSubObjects?.Count > 0)
				{
					UpdateSubItems(ref _subItems, scanObjectInfo.m_aSubObjects);
				}

				if (_subItems != null)
				{
					var visibleSubElementsNow = _subItems.Count(elem => elem.IsVisible);
					AreSubItemsVisible = visibleSubElementsNow > 0;
					// With no visible sub items the item is collapsed and its expand button
					// hidden.
					if (visibleSubElementsNow == 0)
					{
						IsExpanded = false;
					}

					// if had no visible items and has at least one visible item now after the update, force expand
					if (visibleSubElements == 0 && visibleSubElementsNow > 0)
					{
						if (Adapter.IsChecked == true)
						{
							IsExpanded = true;
						}
					}
				}

				// update drop targets
				if (scanObjectInfo.m_eDragAndDropListRequest == SiEScanObjectDropTargetsRequest.SI_SO_DND_LIST_REQ_PART)
				{
					if (scanObjectInfo.m_aDragAndDropTargets?.Count > 0)
					{
						_allowedDropTargets = scanObjectInfo.m_aDragAndDropTargets;
					}

					if (scanObjectInfo.m_aDragAndDropSwapTargets?.Count > 0)
					{
						_allowedSwapTargets = scanObjectInfo.m_aDragAndDropSwapTargets;
					}
				}
				else if (scanObjectInfo.m_eDragAndDropListRequest == SiEScanObjectDropTargetsRequest.SI_SO_DND_LIST_REQ_CLEAR)
				{
					// Target list shall be cleared.
					// Do not clear the DND source list at this point because this seems to be possible sometimes
					// on MM request bar (in the past, when the DND source lists got cleared, the MM bars went off again).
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
		/// Checks if this item is a possible drop target for the specified item.
		/// </summary>
		/// <param name="dropTargetID">The unique identifier of the possible drop target.</param>
		/// <returns>True if the specified item is a possible drop target of this item.</returns>
		public bool IsDropTargetAllowed(string dropTargetID)
		{
			// A null or unknown id is simply not a target; Contains compares the strings exactly.
			if (_allowedDropTargets?.Contains(dropTargetID) == true)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if this item is a possible swap target for the specified item.
		/// </summary>
		/// <param name="swapTargetID">The unique identifier of the possible swap target.</param>
		/// <returns>True if the specified item is a possible swap target of this item.</returns>
		public bool IsSwapTargetAllowed(string swapTargetID)
		{
			if (_allowedSwapTargets?.Contains(swapTargetID) == true)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Called only once when the drag of a drag and drop object starts. Sends a LIST_ITEM response for asynchronous drag and drop processing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnDragDropItemDragStart(object sender, SiCDragDropEventArgs e)
		{
			// Only send a response for this element, if it is the element being dragged.
			// Without this check, every object on the current main object list will send a response.
			if (e.DragData == this)
			{
				// Use unchanged isClicked value and request the drag and drop target lists
				SendResponse(updateDropTargets: true);
			}
		}

		public void OnDragDropItemDragEnd(object sender, SiCDragDropEventArgs e)
		{
			// Reserved!
		}

		/// <summary>
		/// Called every time a drag and drop item is dropped on a drop target. Collects the information about the drag and drop
		/// source/target and stores it for the drag and drop response.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnDragDropItemDropped(object sender, SiCDragDropEventArgs e)
		{
			// Only send a response for this element, if it is the element being dragged.
			// Without this check, every object on the current main object list will send a response.
			if (e.DragData == this)
			{
				// The drop target is reached through the data context of the proxy button;
				// dropping on itself or on a non-button leaves the source id untouched.
				var dragTarget = (e.DragTarget as SiCDragDropProxyButton)?.DataContext;
				if (dragTarget != this && dragTarget != null && e.DragData != null)
				{
					// store drag and drop source id only if item is dropped onto another item
					if (dragTarget is SiCScanObjectSubItemViewModel subItemTarget)
					{
						_dragAndDropSourceId = subItemTarget.ItemID;
					}

					if (dragTarget is SiCScanObjectViewModel scanObjectTarget)
					{
						// The stored id feeds the next drag and drop menu response in
						// SendResponse.
						_dragAndDropSourceId = scanObjectTarget.Adapter.Identifier as string;
					}
				}
			}
		}

		/// <summary>
		/// Called when the context menu closes.
		/// </summary>
		public void OnContextMenuClosed()
		{
			// Closing the menu restores the normal operation menu after a drag and drop menu and
			// forgets the pending source id, so a later drag and drop command sends no stale id.
			UpdateContextMenu(ContextOperationsMask);
			OnPropertyChanged(nameof(ContextMenuItems));
			IsDragMouseOver = false;
			SetDragAndDropSourceId(string.Empty);
		}

		/// <summary>
		/// Sets the drag and drop source id.
		/// </summary>
		public void SetDragAndDropSourceId(string id)
		{
			_dragAndDropSourceId = id;
		}

		/// <summary>
		/// Sets the context menu on this item view model to show drag and drop commands instead of the usual set.
		/// </summary>
		public void SwitchContextMenuToDragAndDropMenu(bool isSwapAllowed)
		{
			// DragAndDropContextMenuUpdater must add at least four items in the order copy, move,
			// swap, cancel; the bindings below rely on those indices.
			_contextMenuItems = new ObservableCollection<SiCContextMenuItem>();
			SiCScanObjectInfoAdapterViewModel.DragAndDropContextMenuUpdater(isSwapAllowed, _contextMenuItems);
			BindingOperations.SetBinding(_contextMenuItems[0], MenuItem.CommandProperty, new Binding("DragAndDropCopyCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[1], MenuItem.CommandProperty, new Binding("DragAndDropMoveCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[2], MenuItem.CommandProperty, new Binding("DragAndDropSwapCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[3], MenuItem.CommandProperty, new Binding("DragAndDropCancelCommand") { Source = this, Mode = BindingMode.OneWay });
			OnPropertyChanged(nameof(ContextMenuItems));
		}

		/// <summary>
		/// Performs the cleanup
		/// </summary>
		public override void Cleanup()
		{
			base.Cleanup();

			if (_isObjectListItem)
			{
				// Removing from the shared static list keeps selection handling from touching
				// disposed items.
				_scanObjectList?.Remove(this);
			}

			if (_subItems != null)
			{
				foreach (var item in _subItems)
				{
					item.Cleanup();
					item.ChangesOccurred -= SubItem_ChangesOccured;
				}
			}

			_contextMenuItems?.Clear();
		}

		#region Private methods

		/// <summary>
		/// Updates the sub scan object list items
		/// </summary>
		/// <param name="itemsToUpdate">items to update</param>
		/// <param name="subItemUpdateInfoList">updates</param>
		private void UpdateSubItems(ref ObservableCollection<SiCScanObjectSubItemViewModel> itemsToUpdate, IList<SiSScanObjectInfo> subItemUpdateInfoList)
		{
			if (subItemUpdateInfoList == null || subItemUpdateInfoList.Count == 0)
			{
				return;
			}

			foreach (var subItemInfo in subItemUpdateInfoList)
			{
				// Items are matched by id; an update or delete for an unknown id is ignored.
				var item = itemsToUpdate.FirstOrDefault(other => subItemInfo.m_sId == other.ItemID);

				switch (subItemInfo.eMsgAction)
				{
					case SiEMessageAction.SI_MSG_ACT_ADD:
						// An add always creates a new item, even if one with the same id already
						// exists, so a repeated add gives duplicates.
						item = new SiCScanObjectSubItemViewModel(subItemInfo);
						item.MainObjectType = _mainObjectType;
						item.ChangesOccurred += SubItem_ChangesOccured;

						itemsToUpdate.Add(item);

						if (item != null)
						{
							if (subItemInfo.isSelected == true)
							{
								// The selection is cleared on siblings and the main item is
								// selected before this sub item is marked selected.
								PrepareSingleSelectionSubItem(item);
								SubItemSelected = true;
							}

							item.MainObjectType = _mainObjectType;
							item.Update(subItemInfo);
						}

						break;

					case SiEMessageAction.SI_MSG_ACT_UPDATE:
						if (item != null)
						{
							if (subItemInfo.isSelected == true)
							{
								PrepareSingleSelectionSubItem(item);
								SubItemSelected = true;
							}

							item.MainObjectType = _mainObjectType;
							item.Update(subItemInfo);
						}

						break;

					case SiEMessageAction.SI_MSG_ACT_DELETE:
						if (item != null)
						{
							// Deleting the selected sub item clears SubItemSelected; the event
							// handler is detached by SubItemsCollectionChanged.
							if (item.IsSelected)
							{
								SubItemSelected = false;
							}

							itemsToUpdate.Remove(item);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Handles changes in sub items collection
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event data</param>
		private void SubItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Unhooking removed items stops them from sending responses for this item after
			// removal.
			var list = e.OldItems;
			if (list != null)
			{
				foreach (var item in list.OfType<SiCScanObjectSubItemViewModel>())
				{
					item.ChangesOccurred -= SubItem_ChangesOccured;
				}
			}
		}

		/// <summary>
		/// Sends a response to the manager
		/// </summary>
		/// <param name="isClicked">click event true, false ignore just update</param>
		/// <param name="operationRequested">the requested operation form the context menu, null if none has been clicked</param>
		/// <param name="dragAndDropOperationRequested">the requested drag and drop operation, null if none has been requested</param>
		/// <param name="updateDropTargets">If true, the next response will also update the drag and drop target and source lists.</param>
		private void SendResponse(bool? isClicked = null, SiEScanObjectContextOperation? operationRequested = null, SiEScanObjectDragAndDropOperation dragAndDropOperationRequested = SiEScanObjectDragAndDropOperation.SI_SO_DND_OPR_NONE, bool updateDropTargets = false)
		{
			// Responses during an update would echo incoming data back to the manager.
			if (_isUpdateRunning)
			{
				return;
			}

			var request = new SiSMessageWFASelectionListData
			{
				selectionListKey = Adapter.SelectionListKey
			};

			Adapter.FillResponseData(request, isClicked);

			// this is NEEDED to be sure that the original message will be taken
			request.m_ScanObjectInfo.m_sId = Adapter.Identifier as string;
			request.m_ScanObjectInfo.m_uiContextOperations = 0;

			if (operationRequested != null)
			{
				request.m_ScanObjectInfo.m_uiContextOperations = (uint)operationRequested.Value;
			}

			// A drag and drop operation is sent only with a non-empty source id; the id is
			// consumed in either case so it is used once at most.
			if (dragAndDropOperationRequested != SiEScanObjectDragAndDropOperation.SI_SO_DND_OPR_NONE)
			{
				// Set the drag and drop source id only if there is a valid one existing.
				if (_dragAndDropSourceId != null && _dragAndDropSourceId != string.Empty)
				{
					request.m_ScanObjectInfo.m_eDragAndDropOperation = dragAndDropOperationRequested;
					request.m_ScanObjectInfo.m_sDragAndDropSourceId = _dragAndDropSourceId;
				}

				_dragAndDropSourceId = string.Empty;
			}

			if (updateDropTargets)
			{
				request.m_ScanObjectInfo.m_eDragAndDropListRequest = SiEScanObjectDropTargetsRequest.SI_SO_DND_LIST_REQ_FULL;
			}

			// check sub items
			if (_subItems != null)
			{
				// Only sub items with pending changes are added; when none changed, m_aSubObjects
				// stays as the adapter filled it.
				foreach (SiCScanObjectSubItemViewModel info in _subItems)
				{
					if (info.HasChanges)
					{
						request.m_ScanObjectInfo.m_aSubObjects = request.m_ScanObjectInfo.m_aSubObjects ?? new List<SiSScanObjectInfo>();

						var subObjectResponse = info.GetItemForResponse();
						request.m_ScanObjectInfo.m_aSubObjects.Add(subObjectResponse);
					}
				}
			}

			SiCSelectionListManager.Instance.Send(request);
		}

		#region Event Handler

		/// <summary>
		/// Scan sub object changed
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event data</param>
		private void SubItem_ChangesOccured(object sender, EventArgs e)
		{
			if (!_isUpdateRunning)
			{
				SendResponse();
			}
		}

		#endregion

		/// <summary>
		/// Clears all contained sub items, besides a given one
		/// </summary>
		private void PrepareSingleSelectionMainItem()
		{
			// _scanObjectList is static and shared by all main items; it is null until the first
			// main item is built.
			if (_scanObjectList == null)
			{
				return;
			}

			var updateInfo = new SiSScanObjectInfo
			{
				isSelected = false
			};

			// first search in scanObjectList, then iterate sublist too
			foreach (var item in _scanObjectList)
			{
				if (item.Adapter.IsChecked == true)
				{
					if (item != this)
					{
						item.Adapter.Update(updateInfo);
					}

					// SubItemsView is built only for main items, which are the only ones in
					// _scanObjectList, so it is never null here; the view shows visible sub items
					// only.
					foreach (var subItem in item.SubItemsView.OfType<SiCScanObjectSubItemViewModel>())
					{
						if (subItem.IsSelected)
						{
							subItem.Update(updateInfo);
						}
					}

					item.SubItemSelected = false;
				}
			}
		}

		private void PrepareSingleSelectionSubItem(SiCScanObjectSubItemViewModel subItem)
		{
			if (_scanObjectList == null)
			{
				return;
			}

			var updateInfo = new SiSScanObjectInfo();

			// Selecting a sub item also selects its unchecked main item by running Update with
			// isSelected true, which in turn clears the selection on every other main item first.
			if (Adapter.IsChecked == false)
			{
				updateInfo.isSelected = true;
				Update(updateInfo);
			}

			// _subItems is non-null here because this runs only from UpdateSubItems, which is
			// reached only on main items.
			foreach (var item in _subItems)
			{
				if (item != subItem && item.IsSelected)
				{
					updateInfo.isSelected = false;
					item.Update(updateInfo);
				}
			}
		}

		/// <summary>
		/// Updates the context menu visibility
		/// </summary>
		/// <param name="contextOperationsMask"> Holds the operations bitmask from response</param>
		private void UpdateContextMenu(uint contextOperationsMask = 0)
		{
			// ContextMenuUpdater must add at least six items in the order cut, copy, paste, swap,
			// delete scan data, delete object; the bindings rely on those indices. A mask of zero
			// is passed when the menu is first read.
			_contextMenuItems = new ObservableCollection<SiCContextMenuItem>();
			SiCScanObjectInfoAdapterViewModel.ContextMenuUpdater(contextOperationsMask, _contextMenuItems);
			BindingOperations.SetBinding(_contextMenuItems[0], MenuItem.CommandProperty, new Binding("CutCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[1], MenuItem.CommandProperty, new Binding("CopyCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[2], MenuItem.CommandProperty, new Binding("PasteCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[3], MenuItem.CommandProperty, new Binding("SwapCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[4], MenuItem.CommandProperty, new Binding("DeleteScanDataCommand") { Source = this, Mode = BindingMode.OneWay });
			BindingOperations.SetBinding(_contextMenuItems[5], MenuItem.CommandProperty, new Binding("DeleteObjectCommand") { Source = this, Mode = BindingMode.OneWay });
		}
		#endregion
	}
}
