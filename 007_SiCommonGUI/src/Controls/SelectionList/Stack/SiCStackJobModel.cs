/*
 * Keeps the collect tab's list of CAM restorations in step with the server cache, the user's
 * selection and the storage server. One instance, built by the static constructor, fills
 * ItemCollection from SiCCAMServerCache, follows its add, remove and update events, and shows the
 * items through a sorted and filtered ListCollectionView. User clicks and incoming server item
 * lists both end in DoSelectionChanged. That method merges pending device, blank, printing job and
 * item selections into one storage server message, then starts a 300 ms timer that batches the
 * slower GUI updates. SiCStackBlockModel.Instance holds the device, blank and printer state read
 * and changed throughout.
 */
using SiCAMManagedApiBlankDB;
using SiCAMManagedApiParameter;
using SiCAMManagedStructures;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;
using SiCommonGUI.Storage;
using SiCommonGUI.ViewModel;
using SiCommonGUI.Windows;
using FenraNo.CustomControls;
using FenraNo.Manager;
using SiManagedCAMServerWrapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  public partial class SiCStackJobModel
  {
    #region Fields
    /// <summary>
    /// Converters that turn an item's device type and creation time into display text, so the
    /// search filter can match words against what the user sees.
    /// </summary>
    private SiCDeviceToResourceConverterExtension _deviceConverter = new SiCDeviceToResourceConverterExtension();
    private SiCDateTimeToStringConverter _dateTimeConverter = new SiCDateTimeToStringConverter();
    /// <summary>
    /// While true, DoSelectionChanged returns at once. Batch operations set it, change many items,
    /// then restore the saved value and run one selection pass themselves.
    /// </summary>
    private bool _suppressDoSelectionChanged = false;
    /// <summary>
    /// Comparers passed to Except and Union when diffing server item lists and restoration view
    /// model lists.
    /// </summary>
    private SiCStorageServerItemInfoComparer _serverItemComparer = new SiCStorageServerItemInfoComparer();
    private SiCRestorationViewModelGUIDComparer _restorationGUIDComparer = new SiCRestorationViewModelGUIDComparer();
    private SiCAMBlankDataBaseWrapper _blankDBWrapper = new SiCAMBlankDataBaseWrapper();
    private SiCAMServerWrapper _serverWrapper = new SiCAMServerWrapper();
    /// <summary>
    /// Snapshot of the selected items taken by the most recent UpdateSelectedItemsList call. The
    /// snapshot before it is kept in _oldSelectedItemsList, and the difference between the two
    /// decides which select and deselect items go to the server.
    /// </summary>
    private List<SiCCAMRestorationInfoViewModel> _selectedItemsList = new List<SiCCAMRestorationInfoViewModel>();
    private List<SiCCAMRestorationInfoViewModel> _oldSelectedItemsList = new List<SiCCAMRestorationInfoViewModel>();
    /// <summary>
    /// Items the server reported as belonging to the current job. RemoveFromItemCollection keeps
    /// these on screen even when the cache removes them, and deletions and archiving drop them from
    /// this list first.
    /// </summary>
    private List<SiCCAMRestorationInfoViewModel> _itemsForCurrentJob = new List<SiCCAMRestorationInfoViewModel>();
    /// <summary>
    /// Items shown only for the sake of the current job. ResetCollectControl removes them from the
    /// collection for good.
    /// </summary>
    private List<SiCCAMRestorationInfoViewModel> _itemsToRemoveOnReset = new List<SiCCAMRestorationInfoViewModel>();
    /// <summary>
    /// CAM items flagged by the server as used in another job. ProcessStorageServerMessage sets
    /// this list and DoSelectionChanged applies and empties it.
    /// </summary>
    private List<VelleVan.Consts.SiSStorageServerItemInfo> _itemsUsedInAnotherJobAsServerItems = null;
    /// <summary>
    /// Pending outgoing server item lists for blank, printing job and device type selection. Each
    /// starts as null, is filled by the selection event handlers, and is replaced by an empty list
    /// once SendStorageServerMessage has sent it.
    /// </summary>
    private List<VelleVan.Consts.SiSStorageServerItemInfo> _serverItemsBlankSelection = null;
    private List<VelleVan.Consts.SiSStorageServerItemInfo> _serverItemsPrintingJobSelection = null;
    /// <summary>
    /// CAM server items that named a GUID not found in the collection. AddToItemCollection replays
    /// them through ProcessStorageServerMessage whenever new items arrive.
    /// </summary>
    private List<VelleVan.Consts.SiSStorageServerItemInfo> _serverItemsNotFound =
      new List<VelleVan.Consts.SiSStorageServerItemInfo>();
    private List<VelleVan.Consts.SiSStorageServerItemInfo> _serverItemsDeviceSelection = null;
    /// <summary>
    /// Latest active-machine items accepted from the server. A non-empty list tells the next
    /// DoSelectionChanged that device availability changed; that call then empties it.
    /// </summary>
    private List<VelleVan.Consts.SiSStorageServerItemInfo> _serverItemsDeviceAvailability =
      new List<VelleVan.Consts.SiSStorageServerItemInfo>();
    /// <summary>
    /// Debounce timer for UpdateCollectTabGUI. Each DoSelectionChanged that changed something
    /// restarts it, so a burst of changes leads to one GUI update 300 ms after the last.
    /// </summary>
    private DispatcherTimer _timerUpdateGUI = new DispatcherTimer(DispatcherPriority.Normal);
    /// <summary>
    /// Set by ProcessStorageServerMessage when new machine availability changed the selected device
    /// type. It lets SendStorageServerMessage send the device selection even while messages are
    /// suppressed, and is cleared on every send.
    /// </summary>
    private bool _forceSendingServerItemsDeviceSelection = false;
    /// <summary>
    /// True from the moment DoSelectionChanged starts the timer until UpdateCollectTabGUI has run.
    /// While it is set, DoSelectionChanged checks the current selection against the device type
    /// itself.
    /// </summary>
    private bool _isGuiUpdatePendingOrOngoing = false;
    /// <summary>
    /// Change flags gathered by DoSelectionChanged and read once by UpdateCollectTabGUI, which
    /// clears them all.
    /// </summary>
    private bool _machineSelectionHasChanged = false;
    private bool _machineAvailabilityHasChanged = false;
    private bool _isUsedInAnotherJobHasBeenUpdated = false;
    private bool _itemSelectionHasChanged = false;
    private bool _blankSelectionHasChanged = false;
    /// <summary>
    /// Last result of SetRecommendedMaterialClassGroupMP: the shared material class colour of the
    /// selected items, and whether it is a real recommendation.
    /// </summary>
    private uint _materialClassColor = 0;
    private bool _isMaterialClassColorRecommended = false;
    private SiCModalWindow _blowFactorPopup;
    private SiCCAMBlowFactorControl _blowFactorControl;
    /// <summary>
    /// Fast-forward state: the device type captured at the click, one auto job entry per blank from
    /// the blank database, and the automation infos built so far. The count of infos is the index
    /// of the next entry to process, so a blow factor dialog can pause the loop and resume it.
    /// </summary>
    private SiEDeviceGroupType _autoJobDeviceType = SiEDeviceGroupType.eDeviceUndefined;
    private List<SiManagedAutoJobData> _autoJobDataCollection = null;
    private List<VelleVan.Consts.SiSCAMJobAutomationInfo> _autoJobMessageInfos = null;
    /// <summary>
    /// Delays placing the blow factor control into a popup that is being reused, see
    /// TryFillAutoJobMessageInfosAndSendMessage.
    /// </summary>
    private DispatcherTimer _blowFactorPopupShowTimer;
    /// <summary>
    /// Restoration for which the server requested a blow factor. It is held until QueryBlowFactor
    /// or one of its dialog handlers sends the answer and clears it.
    /// </summary>
    SiCCAMRestorationInfoViewModel _blowFactorQueryRestoration;
    #region UI Fields
    /// <summary>
    /// Backing field of SuppressMessages. While it is true, SendStorageServerMessage sends no item
    /// lists, and UpdateSelectedItemsList and SetMachineTypeIfNecessary skip their user prompts and
    /// device requests.
    /// </summary>
    private bool _suppressMessages = false;

    /// <summary>
    /// Dependency properties for binding. Their setters are private, so only this class changes
    /// them.
    /// </summary>
    public static readonly DependencyProperty IsFastForwardEnabledProperty =
      DependencyProperty.Register("IsFastForwardEnabled", typeof(bool), typeof(SiCStackJobModel), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty IsFilteringActiveProperty =
      DependencyProperty.Register("IsFilteringActive", typeof(bool), typeof(SiCStackJobModel), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty FilterCounterTextProperty =
      DependencyProperty.Register("FilterCounterText", typeof(string), typeof(SiCStackJobModel), new FrameworkPropertyMetadata(string.Empty));

    public static readonly DependencyProperty CanFiltersResetProperty =
      DependencyProperty.Register("CanFiltersReset", typeof(bool), typeof(SiCStackJobModel), new FrameworkPropertyMetadata(false));

    private const string _searchFilterName = "SearchFilter";

    /// <summary>
    /// SearchText is the only writable filter property. Every change reruns the search filter
    /// through SearchTextPropertyChanged.
    /// </summary>
    public static readonly DependencyProperty searchTextProperty =
      DependencyProperty.Register("SearchText", typeof(string), typeof(SiCStackJobModel),
        new FrameworkPropertyMetadata(string.Empty, SearchTextPropertyChanged));

    private const string _dateRangeFilterName = "DateRangeFilter";
    private const string _statusFilterName = "StatusFilter";

    /// <summary>
    /// Map from material class colour to a row whose element at index 1 holds the checked state as
    /// a boxed bool. Setting a new map triggers UpdateAfterFilterChange.
    /// </summary>
    public static readonly DependencyProperty MaterialClassFiltersProperty =
      DependencyProperty.Register("MaterialClassFilters", typeof(Dictionary<uint, ObservableCollection<object>>), typeof(SiCStackJobModel),
        new FrameworkPropertyMetadata(null, MaterialClassFiltersPropertyChanged));

    private const string _materialClassFilterName = "MaterialClassFilter";

    /// <summary>
    /// Three-state header check: true when every selectable visible item is selected, null when
    /// only some are, and false otherwise.
    /// </summary>
    public static readonly DependencyProperty AreAllSelectableItemsSelectedProperty =
      DependencyProperty.Register("AreAllSelectableItemsSelected", typeof(bool?), typeof(SiCStackJobModel), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty DeletableSelectedItemsCountProperty =
      DependencyProperty.Register("DeletableSelectedItemsCount", typeof(int), typeof(SiCStackJobModel), new FrameworkPropertyMetadata(0));

    /// <summary>
    /// Grid that shows the items. It is passed as sender to DoSelectionChanged and used for
    /// scroll-into-view requests, and stays null until the DataGrid property is set.
    /// </summary>
    private FenraNo.CustomControls.SiCDataGrid _dataGrid;
    #endregion
    #endregion

    #region Singleton
    /// <summary>
    /// Runs once, from the static constructor. It builds the view, hooks the cache events, and
    /// loads whatever the cache already holds.
    /// </summary>
    private SiCStackJobModel()
    {
      _timerUpdateGUI.Interval = TimeSpan.FromMilliseconds(300);
      _timerUpdateGUI.Tick += TimerUpdateGUIElapsed;

      // The default view is shared with any control bound to ItemCollection, so the sorting and
      // filtering set here apply to the grid too.
      ItemCollectionView = CollectionViewSource.GetDefaultView(ItemCollection) as ListCollectionView;
      // Newest items first, sorted by the GeneratedAt property.
      ItemCollectionView.SortDescriptions.Add(new SortDescription("GeneratedAt", ListSortDirection.Descending));
      ItemCollectionView.Filter = FilterItems;

      SiCCAMServerCache.Instance.OnRestorationsAdded += OnServerCacheRestorationsAdded;
      SiCCAMServerCache.Instance.OnRestorationsRemoved += OnServerCacheRestorationsRemoved;
      SiCCAMServerCache.Instance.OnRestorationsUpdated += OnServerCacheRestorationsUpdated;
      // The cache may already hold restorations before these handlers exist, so its current
      // content is passed through the same add path the event would take.
      OnServerCacheRestorationsAdded(this, new RestorationsChangedEventArgs(SiCCAMServerCache.Instance.Restorations));
    }

    /// <summary>
    /// Creates the singleton before the commands. The command bindings below pass the instance's
    /// methods, so _instance must already exist when they are built.
    /// </summary>
    static SiCStackJobModel()
    {
      _instance = new SiCStackJobModel();

      newItemButtonClickedCommand = new RoutedUICommand("NewItemButtonClicked", "NewItemButtonClickedCommand", typeof(SiCStackJobModel));
      deleteItemsButtonClickedCommand = new RoutedUICommand("DeleteItemsButtonClicked", "DeleteItemsButtonClickedCommand", typeof(SiCStackJobModel));
      archiveItemsButtonClickedCommand = new RoutedUICommand("ArchiveItemsButtonClicked", "ArchiveItemsButtonClickedCommand", typeof(SiCStackJobModel));
      fastForwardButtonClickedCommand = new RoutedUICommand("FastForwardButtonClickedCommand", "FastForwardButtonClickedCommand", typeof(SiCStackJobModel));
      selectionChangedCommand = new RoutedUICommand("stackJob", "SelectionChangedCommand", typeof(SiCStackJobModel));
      bulkSelectionChangedCommand = new RoutedUICommand("stackJob", "BulkSelectionChangedCommand", typeof(SiCStackJobModel));
      itemDeleteLeftClickedCommand = new RoutedUICommand("itemDeleteLeftClicked", "ItemDeleteLeftClickedCommand", typeof(SiCStackJobModel));
      itemArchiveLeftClickedCommand = new RoutedUICommand("itemArchiveLeftClicked", "ItemArchiveLeftClickedCommand", typeof(SiCStackJobModel));
      itemExportLeftClickedCommand = new RoutedUICommand("itemExportLeftClicked", "ItemExportLeftClickedCommand", typeof(SiCStackJobModel));

      // Class-level bindings apply to every Button or DataGrid in the application. Each command
      // sent from such a control reaches this singleton's handlers, whichever view hosts it.
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button),
        new CommandBinding(NewItemButtonClickedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoNewItemButtonClickedCommand),
                           new CanExecuteRoutedEventHandler(Instance.CanDoNewItemButtonClickedCommand)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button),
        new CommandBinding(DeleteItemsButtonClickedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoDeleteItemsButtonClickedCommand),
                           new CanExecuteRoutedEventHandler(Instance.CanDoDeleteItemsButtonClickedCommand)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button),
        new CommandBinding(ArchiveItemsButtonClickedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoArchiveItemsButtonClickedCommand),
                           new CanExecuteRoutedEventHandler(Instance.CanDoArchiveItemsButtonClickedCommand)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button),
        new CommandBinding(FastForwardButtonClickedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoFastForwardButtonClickedCommand),
                           new CanExecuteRoutedEventHandler(Instance.CanDoFastForwardButtonClickedCommand)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
        new CommandBinding(SelectionChangedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoSelectionChanged),
                           new CanExecuteRoutedEventHandler(Instance.CanDoSelectionChanged)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
        new CommandBinding(BulkSelectionChangedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoBulkSelectionChanged),
                           new CanExecuteRoutedEventHandler(Instance.CanDoBulkSelectionChanged)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
        new CommandBinding(ItemDeleteLeftClickedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoItemDeleteLeftClickedCommand),
                           new CanExecuteRoutedEventHandler(Instance.CanDoItemDeleteLeftClickedCommand)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
        new CommandBinding(ItemArchiveLeftClickedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoItemArchiveLeftClickedCommand),
                           new CanExecuteRoutedEventHandler(Instance.CanDoItemArchiveLeftClickedCommand)));
      CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
        new CommandBinding(ItemExportLeftClickedCommand,
                           new ExecutedRoutedEventHandler(Instance.DoItemExportLeftClickedCommand),
                           new CanExecuteRoutedEventHandler(Instance.CanDoItemExportLeftClickedCommand)));
    }

    private static readonly SiCStackJobModel _instance;
    private static readonly RoutedUICommand newItemButtonClickedCommand;
    private static readonly RoutedUICommand deleteItemsButtonClickedCommand;
    private static readonly RoutedUICommand archiveItemsButtonClickedCommand;
    private static readonly RoutedUICommand fastForwardButtonClickedCommand;
    private static readonly RoutedUICommand selectionChangedCommand;
    private static readonly RoutedUICommand bulkSelectionChangedCommand;
    private static readonly RoutedUICommand itemDeleteLeftClickedCommand;
    private static readonly RoutedUICommand itemArchiveLeftClickedCommand;
    private static readonly RoutedUICommand itemExportLeftClickedCommand;

    public static SiCStackJobModel Instance => _instance;
    public static RoutedUICommand NewItemButtonClickedCommand => newItemButtonClickedCommand;
    public static RoutedUICommand DeleteItemsButtonClickedCommand => deleteItemsButtonClickedCommand;
    public static RoutedUICommand ArchiveItemsButtonClickedCommand => archiveItemsButtonClickedCommand;
    public static RoutedUICommand FastForwardButtonClickedCommand => fastForwardButtonClickedCommand;
    public static RoutedUICommand SelectionChangedCommand => selectionChangedCommand;
    public static RoutedUICommand BulkSelectionChangedCommand => bulkSelectionChangedCommand;
    public static RoutedUICommand ItemDeleteLeftClickedCommand => itemDeleteLeftClickedCommand;
    public static RoutedUICommand ItemArchiveLeftClickedCommand => itemArchiveLeftClickedCommand;
    public static RoutedUICommand ItemExportLeftClickedCommand => itemExportLeftClickedCommand;

    private void CanDoNewItemButtonClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void CanDoDeleteItemsButtonClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void CanDoArchiveItemsButtonClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void CanDoFastForwardButtonClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      // Fast forward may run only when UpdateIsFastForwardEnabled last found a complete job setup.
      e.CanExecute = IsFastForwardEnabled;
    }

    private void CanDoSelectionChanged(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void CanDoBulkSelectionChanged(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// A row's delete button works only for items whose job may still be changed. Items imported
    /// into a job have AreChangesToJobAllowed set to false.
    /// </summary>
    private void CanDoItemDeleteLeftClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      var execute = false;

      if (e.Parameter is SiCCAMRestorationInfoViewModel item)
      {
        execute = item.AreChangesToJobAllowed;
      }

      e.CanExecute = execute;
    }
    private void CanDoItemArchiveLeftClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void CanDoItemExportLeftClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Central selection pass. It applies pending state, works out what changed, sends one storage
    /// server message and schedules the GUI update. Callers include grid clicks, bulk selection,
    /// the device and blank change handlers, reset, and the end of ProcessStorageServerMessage.
    /// </summary>
    private void DoSelectionChanged(object sender, ExecutedRoutedEventArgs e)
    {
      if (_suppressDoSelectionChanged)
      {
        return;
      }

      // While the previous GUI update is still pending, the items have not yet been re-evaluated
      // for the new device type. Each selected item is checked here directly, and any that would
      // not be enabled (eOk or eNotActiveDC) is deselected.
      if (_isGuiUpdatePendingOrOngoing)
      {
        foreach (var item in _itemCollection)
        {
          if (item.IsSelected)
          {
            var state = EvaluateRestoration(item, SiCStackBlockModel.Instance.SelectedDeviceType);

            var isEnabled = (state == SiEEvaluationState.eOk ||
                             state == SiEEvaluationState.eNotActiveDC);

            if (!isEnabled)
            {
              item.IsSelected = false;
            }
          }
        }

        // A selected blank that no longer fits the device type is dropped from the pending blank
        // selection and cleared. Block messages are switched off meanwhile so clearing it sends
        // nothing by itself.
        if (SiCStackBlockModel.Instance.SelectedBlank != null &&
            !SiCStackBlockModel.Instance.IsBlankCompatibleWithSelectedDeviceType(SiCStackBlockModel.Instance.SelectedBlank))
        {
          if (_serverItemsBlankSelection != null &&
              _serverItemsBlankSelection.Count() > 0)
          {
            _serverItemsBlankSelection.RemoveAll(serverItem => serverItem.m_eItemKind == SiEItemKind.eBlank &&
                                                               serverItem.m_eItemAction == SiEItemAction.eSelect &&
                                                               serverItem.m_sGUID == SiCStackBlockModel.Instance.SelectedBlank.BlankGUID);
          }

          var suppressBlankSelectionMessage = SiCStackBlockModel.Instance.SuppressMessages;
          SiCStackBlockModel.Instance.SuppressMessages = true;
          SiCStackBlockModel.Instance.SelectedBlank = null;
          SiCStackBlockModel.Instance.SuppressMessages = suppressBlankSelectionMessage;
        }
      }

      // When no device type is set yet, the pass may request one from the current selection. It
      // then returns, and the rest of the work is left to a later pass.
      if (SetMachineTypeIfNecessary())
      {
        return;
      }

      // Records whether the availability list held entries, then empties it. The result is used
      // only to raise _machineAvailabilityHasChanged for the timer.
      var serverItemsDeviceAvailabilityWasUsed = (_serverItemsDeviceAvailability != null && _serverItemsDeviceAvailability.Count > 0);
      _serverItemsDeviceAvailability = new List<SiSStorageServerItemInfo>();

      var itemsToSend = new List<SiSStorageServerItemInfo>();
      var deviceSelectionToSend = false;

      if (_serverItemsDeviceSelection != null &&
          _serverItemsDeviceSelection.Count > 0)
      {
        deviceSelectionToSend = true;

        // With block messages suppressed, the pending device selection is discarded unless fresh
        // availability was received and only one device type is available. In that case it is
        // still sent.
        if (SiCStackBlockModel.Instance.SuppressMessages &&
            (!serverItemsDeviceAvailabilityWasUsed || !SiCStackBlockModel.Instance.IsOnlyOneDeviceTypeAvailable))
        {
          _serverItemsDeviceSelection = new List<SiSStorageServerItemInfo>();
        }
        else
        {
          // Entries whose device group value is -1 are dropped before sending. If all are dropped,
          // nothing from this list is sent, though deviceSelectionToSend stays true.
          _serverItemsDeviceSelection.RemoveAll(serverItem => serverItem.m_iDeviceGroupTypeEnum == -1);
          if (_serverItemsDeviceSelection != null &&
              _serverItemsDeviceSelection.Count > 0)
          {
            itemsToSend.AddRange(_serverItemsDeviceSelection);
          }
        }
      }

      // Outgoing items are appended in this order: device type, blank, printing job, then CAM item
      // select and deselect entries.
      var blankSelectionToSend = false;
      if (_serverItemsBlankSelection != null &&
          _serverItemsBlankSelection.Count > 0)
      {
        itemsToSend.AddRange(_serverItemsBlankSelection);
        blankSelectionToSend = true;
      }

      if (_serverItemsPrintingJobSelection != null &&
          _serverItemsPrintingJobSelection.Count > 0)
      {
        itemsToSend.AddRange(_serverItemsPrintingJobSelection);
      }

      var itemSelectionToSend = false;
      // Compares the current selection with the previous one. This may show a confirmation dialog
      // and re-select items.
      var serverItemsSelectionItemsToSend = UpdateSelectedItemsList();
      if (serverItemsSelectionItemsToSend != null &&
          serverItemsSelectionItemsToSend.Count > 0)
      {
        itemsToSend.AddRange(serverItemsSelectionItemsToSend);
        itemSelectionToSend = true;
      }

      // The last CAM item was just deselected and no blank belongs to the current job, so the
      // selected blank is also deselected on the server and cleared locally without a message.
      // Example: 1 item selected with a blank, user deselects it, and a blank eDeselect is added.
      if (!deviceSelectionToSend && !blankSelectionToSend &&
          _oldSelectedItemsList.Count > 0 &&
          _selectedItemsList.Count == 0 &&
          SiCStackBlockModel.Instance.BlankForCurrentJob == null &&
          SiCStackBlockModel.Instance.SelectedBlank != null)
      {
        itemsToSend.Add(GetStorageServerItem(SiCStackBlockModel.Instance.SelectedBlank.BlankGUID, VelleVan.Consts.SiEItemAction.eDeselect, VelleVan.Consts.SiEItemKind.eBlank));
        var suppressBlankSelectionMessage = SiCStackBlockModel.Instance.SuppressMessages;
        SiCStackBlockModel.Instance.SuppressMessages = true;
        SiCStackBlockModel.Instance.SelectedBlank = null;
        SiCStackBlockModel.Instance.SuppressMessages = suppressBlankSelectionMessage;
      }

      // Server flags collected by ProcessStorageServerMessage are applied here and then replaced
      // by an empty list, so each batch is applied once.
      var isUsedInAnotherJobHasBeenUpdated = false;
      if (_itemsUsedInAnotherJobAsServerItems != null &&
          _itemsUsedInAnotherJobAsServerItems.Count > 0)
      {
        UpdateIsUsedInAnotherJobViaServerItems(_itemsUsedInAnotherJobAsServerItems);
        _itemsUsedInAnotherJobAsServerItems = new List<SiSStorageServerItemInfo>();
        isUsedInAnotherJobHasBeenUpdated = true;
      }

      if (deviceSelectionToSend)
      {
        SiCStackBlockModel.Instance.UpdatePhaseBarStyle();
      }

      // Printer settings and the recommended printer material depend on both device type and
      // selection. They are refreshed right away, before the message is built, because
      // SendStorageServerMessage may attach the printer info.
      if (deviceSelectionToSend || itemSelectionToSend)
      {
        SiCStackBlockModel.Instance.UpdatePrinterSettings();
        SetRecommendedPrinterMaterial();
      }

      UpdateItemSelectabilityAndItemDeletability();

      if (deviceSelectionToSend || itemSelectionToSend || blankSelectionToSend)
      {
        UpdateIsFastForwardEnabled();
      }

      // Sends nothing if itemsToSend is empty and no printer info or forced device selection is
      // waiting.
      SendStorageServerMessage(itemsToSend);

      // Only the slow, view-wide updates wait for the timer. Each flag remembers which kind of
      // change happened, so UpdateCollectTabGUI can do only the needed parts.
      var dispatchUpdateGUI = false;
      if (deviceSelectionToSend)
      {
        _machineSelectionHasChanged = true;
        dispatchUpdateGUI = true;
      }
      if (serverItemsDeviceAvailabilityWasUsed)
      {
        _machineAvailabilityHasChanged = true;
        dispatchUpdateGUI = true;
      }
      if (isUsedInAnotherJobHasBeenUpdated)
      {
        _isUsedInAnotherJobHasBeenUpdated = true;
        dispatchUpdateGUI = true;
      }
      if (itemSelectionToSend)
      {
        _itemSelectionHasChanged = true;
        dispatchUpdateGUI = true;
      }
      if (blankSelectionToSend)
      {
        _blankSelectionHasChanged = true;
        dispatchUpdateGUI = true;
      }

      if (dispatchUpdateGUI)
      {
        _isGuiUpdatePendingOrOngoing = true;
        // Stop followed by Start restarts the 300 ms interval, so repeated passes move the GUI
        // update back instead of running it once per pass.
        _timerUpdateGUI.Stop();
        _timerUpdateGUI.Start();
      }
    }

    /// <summary>
    /// Stops first so the timer fires once per batch and does not repeat.
    /// </summary>
    private void TimerUpdateGUIElapsed(object sender, EventArgs e)
    {
      _timerUpdateGUI.Stop();
      UpdateCollectTabGUI();
    }

    /// <summary>
    /// Consumes the change flags left by DoSelectionChanged, runs the costly view updates they call
    /// for, then clears every flag and the pending state.
    /// </summary>
    private void UpdateCollectTabGUI()
    {
      // Availability changes matter here only while no device type is chosen. Once a type is
      // selected, only a change of that selection re-evaluates blanks and items.
      if (_machineSelectionHasChanged ||
          (_machineAvailabilityHasChanged && SiCStackBlockModel.Instance.SelectedDeviceType == SiEDeviceGroupType.eDeviceUndefined))
      {
        SiCStackBlockModel.Instance.UpdateBlankCompatibility();
        DisableIncompatibleItems();
      }

      // The collection view is refreshed only when needed, because a refresh reruns FilterItems
      // over every item.
      RefreshCollectionViewIfNecessary(_isUsedInAnotherJobHasBeenUpdated, _itemSelectionHasChanged);

      if (_machineSelectionHasChanged ||
          _itemSelectionHasChanged ||
          _blankSelectionHasChanged)
      {
        SetRecommendedMaterialClassGroupMP();
      }

      if (_machineSelectionHasChanged ||
          _itemSelectionHasChanged)
      {
        SiCStackBlockModel.Instance.UpdateFitting();
      }

      // Runs whether or not anything changed, since blank filtering in the block model may depend
      // on any of the changes above.
      SiCStackBlockModel.Instance.RefreshCollectionViewIfNecessaryFilter();

      UpdateItemSelectabilityAndItemDeletability();

      _machineSelectionHasChanged = false;
      _machineAvailabilityHasChanged = false;
      _isUsedInAnotherJobHasBeenUpdated = false;
      _itemSelectionHasChanged = false;
      _blankSelectionHasChanged = false;
      _isGuiUpdatePendingOrOngoing = false;
    }

    /// <summary>
    /// Decides whether the item view needs a full refresh. A change in used-in-another-job flags
    /// always needs one. After a selection change it is needed only if filtering is active and some
    /// just-deselected item no longer passes the filters.
    /// </summary>
    private void RefreshCollectionViewIfNecessary(bool isUsedInAnotherJobHasBeenUpdated, bool selectionHasChanged)
    {
      var refreshCollectionView = false;

      if (isUsedInAnotherJobHasBeenUpdated)
      {
        refreshCollectionView = true;
      }
      else if (selectionHasChanged &&
               IsFilteringActive &&
               _selectedItemsList != null &&
               _oldSelectedItemsList != null &&
               _oldSelectedItemsList.Count > 0)
      {
        // The old list minus the new list is the set of just-deselected items. FilterItems lets
        // selected items pass every filter, so once deselected such an item may have to disappear
        // from the view.
        var addedItems = _oldSelectedItemsList.Except(_selectedItemsList, _restorationGUIDComparer);

        if (addedItems != null &&
            addedItems.Count() > 0 &&
            addedItems.Any(item => !ItemCollectionView.PassesFilter(item)))
        {
          refreshCollectionView = true;
        }
      }

      if (refreshCollectionView)
      {
        ItemCollectionView.Refresh();
        UpdateFilterCounterText();
      }
    }

    /// <summary>
    /// Header checkbox handler. If not all selectable items are selected, it selects every enabled
    /// item in the view; otherwise it deselects all. Items whose job may not be changed are left as
    /// they are in both cases.
    /// </summary>
    private void DoBulkSelectionChanged(object sender, ExecutedRoutedEventArgs e)
    {
      var items = ItemCollectionView.Cast<SiCCAMRestorationInfoViewModel>();
      if (AreAllSelectableItemsSelected != true)
      {
        foreach (var item in items)
        {
          if (item.AreChangesToJobAllowed)
          {
            // Disabled items are deselected instead of selected, so a bulk select never picks an
            // incompatible restoration.
            item.IsSelected = item.IsEnabled;
          }
        }
      }
      else
      {
        foreach (var item in items)
        {
          if (item.AreChangesToJobAllowed)
          {
            item.IsSelected = false;
          }
        }
      }

      DoSelectionChanged(sender, e);
    }

    /// <summary>
    /// Recounts, over the filtered view only, how many selected items may be deleted and how far
    /// the selection covers the selectable items. The results feed DeletableSelectedItemsCount and
    /// the three-state AreAllSelectableItemsSelected.
    /// </summary>
    private void UpdateItemSelectabilityAndItemDeletability()
    {
      var countItemsDeletable = 0;

      var countSelectable = 0;
      var countSelectableSelected = 0;

      var items = ItemCollectionView.Cast<SiCCAMRestorationInfoViewModel>();

      foreach (var item in items)
      {
        if (item.IsSelected)
        {
          if (item.AreChangesToJobAllowed)
          {
            countItemsDeletable++;
          }
        }
        else
        {
          // An unselected item is no longer bound to a job, so its changes are allowed again. This
          // undoes the lock that an import applies.
          item.AreChangesToJobAllowed = true;
        }

        // Locked items count as selectable even though they are disabled, so a fully imported
        // selection still shows the header as checked.
        if (item.IsEnabled ||
            !item.AreChangesToJobAllowed)
        {
          countSelectable++;

          if (item.IsSelected)
          {
            countSelectableSelected++;
          }
        }
      }

      DeletableSelectedItemsCount = countItemsDeletable;

      // Example: 4 selectable items with 4 selected gives true, 2 selected gives null, none
      // selected or no selectable items gives false.
      AreAllSelectableItemsSelected = false;
      if (countSelectable > 0)
      {
        if (countSelectableSelected == countSelectable)
        {
          AreAllSelectableItemsSelected = true;
        }
        else if (countSelectableSelected > 0)
        {
          AreAllSelectableItemsSelected = null;
        }
      }
    }

    /// <summary>
    /// When no device type is chosen, picks one from the selected items and asks the block model to
    /// select it. Returns true only if such a request was made, which makes the caller stop its
    /// pass.
    /// </summary>
    private bool SetMachineTypeIfNecessary()
    {
      if (SiCStackBlockModel.Instance.SelectedDeviceType != SiEDeviceGroupType.eDeviceUndefined)
      {
        return false;
      }

      // While server messages are being applied, the device type comes from the server, so no
      // guess is made here.
      if (SuppressMessages)
      {
        return false;
      }

      var selectedItems = ItemCollectionView.Cast<SiCCAMRestorationInfoViewModel>().Where(item => item.IsSelected).ToList();
      if (selectedItems == null ||
          selectedItems.Count() == 0)
      {
        return false;
      }

      var deviceTypeBeforeChange = false;

      // Starts at eMC. Any selected eInLab item switches the choice to eInLab, and the first
      // ePrintingDevice item wins outright. Example: items of eMC, eInLab and eMC give eInLab.
      var machineType = SiEDeviceGroupType.eMC;
      foreach (var item in selectedItems)
      {
        if (item.DeviceType == SiEDeviceGroupType.eInLab)
        {
          if (machineType == SiEDeviceGroupType.eMC ||
              machineType == SiEDeviceGroupType.eMC_XL2)
          {
            machineType = SiEDeviceGroupType.eInLab;
          }
        }
        else if (item.DeviceType == SiEDeviceGroupType.ePrintingDevice)
        {
          machineType = SiEDeviceGroupType.ePrintingDevice;
          break;
        }
      }

      // The block model turns the guess into a device type that is actually available. If none is,
      // it returns eDeviceUndefined and nothing is requested.
      machineType = SiCStackBlockModel.Instance.GetNextAvailableDeviceType(machineType);
      if (machineType != SiEDeviceGroupType.eDeviceUndefined)
      {
        SiCStackBlockModel.Instance.RequestSelectionOfDeviceType(machineType, false, true);
        deviceTypeBeforeChange = true;
      }

      return deviceTypeBeforeChange;
    }

    /// <summary>
    /// For machining devices, recommends a blank material class colour only when every selected
    /// item shares one. Example: colours A, A, A recommend A, while A, B give A with the
    /// recommendation off.
    /// </summary>
    private void SetRecommendedMaterialClassGroupMP()
    {
      if (!SiCStackBlockModel.Instance.IsMachiningDeviceType(SiCStackBlockModel.Instance.SelectedDeviceType))
      {
        return;
      }

      var materialClassColor = new UInt32();
      var isMaterialClassColorRecommended = false;
      var materialClassColorHasBeenSet = false;
      // With nothing selected, the colour stays 0 and the recommendation stays off. The block
      // model is still told, so it can clear an old recommendation.
      foreach (var item in _itemCollection)
      {
        if (item.IsSelected)
        {
          if (!materialClassColorHasBeenSet)
          {
            materialClassColor = item.MaterialClassGroupMPColorRGB;
            materialClassColorHasBeenSet = true;
            isMaterialClassColorRecommended = true;
          }
          else if (materialClassColor != item.MaterialClassGroupMPColorRGB)
          {
            isMaterialClassColorRecommended = false;
            break;
          }
        }
      }

      SiCStackBlockModel.Instance.UpdateBlankRecommendation(materialClassColor, isMaterialClassColorRecommended);

      _materialClassColor = materialClassColor;
      _isMaterialClassColorRecommended = isMaterialClassColorRecommended;
    }

    /// <summary>
    /// For printing devices, recommends a printer material only when every selected item is a
    /// printing item and all share one MaterialID.
    /// </summary>
    private void SetRecommendedPrinterMaterial()
    {
      if (!SiCStackBlockModel.Instance.IsPrintingDeviceType(SiCStackBlockModel.Instance.SelectedDeviceType))
      {
        return;
      }

      var printerMaterialID = new UInt32();
      var isPrinterMaterialRecommended = false;
      var printerMaterialIDHasBeenSet = false;

      foreach (var item in _itemCollection)
      {
        if (item.IsSelected)
        {
          // Any selected non-printing item ends the search with no recommendation. If it comes
          // first, the material ID passed on stays 0.
          if (item.DeviceType != SiEDeviceGroupType.ePrintingDevice)
          {
            isPrinterMaterialRecommended = false;
            break;
          }

          if (!printerMaterialIDHasBeenSet)
          {
            printerMaterialID = item.MaterialID;
            printerMaterialIDHasBeenSet = true;
            isPrinterMaterialRecommended = true;
          }
          else if (printerMaterialID != item.MaterialID)
          {
            isPrinterMaterialRecommended = false;
            break;
          }
        }
      }

      SiCStackBlockModel.Instance.UpdatePrinterMaterialRecommendation(printerMaterialID, isPrinterMaterialRecommended);
    }

    /// <summary>
    /// Takes a new snapshot of selected items and returns the server items for the difference:
    /// eDeselect for items only in the old snapshot and eSelect for items only in the new one.
    /// </summary>
    private List<SiSStorageServerItemInfo> UpdateSelectedItemsList()
    {
      var itemsToSend = new List<SiSStorageServerItemInfo>();

      // The old snapshot is kept by reference and a new list is built, so _oldSelectedItemsList
      // always holds the result of the previous call.
      _oldSelectedItemsList = _selectedItemsList;
      _selectedItemsList = new List<SiCCAMRestorationInfoViewModel>();

      foreach (var item in _itemCollection)
      {
        if (item.IsSelected)
        {
          _selectedItemsList.Add(item);
        }
      }

      // Despite its name, addedItems holds the items that were selected before but are not now,
      // and they receive eDeselect. Both queries are deferred, so they read the lists as they
      // stand when enumerated, after the dialog below.
      var addedItems = _oldSelectedItemsList.Except(_selectedItemsList, _restorationGUIDComparer);
      var removedItems = _selectedItemsList.Except(_oldSelectedItemsList, _restorationGUIDComparer);

      if (addedItems.Count() > 0)
      {
        // The confirmation dialog appears only for user-driven changes. While server messages are
        // being applied, deselections go through unasked.
        if (!SuppressMessages)
        {
          var itemsToNotDeselect = new List<SiCCAMRestorationInfoViewModel>();

          foreach (var addedItem in addedItems)
          {
            // Items marked by the server as needing confirmation are selected again at once, so
            // they stay selected while the user decides.
            if (addedItem.RequireConfirmationForDeselection)
            {
              addedItem.IsSelected = true;
              itemsToNotDeselect.Add(addedItem);
            }
          }

          if (itemsToNotDeselect.Count > 0)
          {
            var messageBoxData = new SiSMessageBoxData();
            messageBoxData.eType = EMessageBoxType.eMBTYesNo;
            messageBoxData.sText = (itemsToNotDeselect.Count == 1
                                     ? SiCLanguageManager.TranslateString("IDS_ConfirmDeselectItemMsg")
                                     : SiCLanguageManager.TranslateString("IDS_ConfirmDeselectItemsMsg")) ?? string.Empty;
            SiCMessageBoxWindow.Show(System.Windows.Application.Current.MainWindow, messageBoxData, IntPtr.Zero);

            // Yes deselects them and clears the mark, and they stay in the deselect set. No keeps
            // them in the new snapshot and removes them from the deselect set, so no eDeselect is
            // sent for them.
            if (messageBoxData.eResult == EMessageBoxResult.eMBRYes)
            {
              foreach (var itemToNotDeselect in itemsToNotDeselect)
              {
                itemToNotDeselect.IsSelected = false;
                itemToNotDeselect.RequireConfirmationForDeselection = false;
              }
            }
            else
            {
              foreach (var itemToNotDeselect in itemsToNotDeselect)
              {
                _selectedItemsList.Add(itemToNotDeselect);
              }

              addedItems = addedItems.Except(itemsToNotDeselect, _restorationGUIDComparer);
            }
          }
        }

        foreach (var addedItem in addedItems)
        {
          itemsToSend.Add(GetStorageServerItem(addedItem.GUID, SiEItemAction.eDeselect, SiEItemKind.eCAM));
        }
      }

      // Items only in the new snapshot receive eSelect. Items kept after a No answer were in the
      // old snapshot too, so they produce no entry here.
      foreach (var removedItem in removedItems)
      {
        itemsToSend.Add(GetStorageServerItem(removedItem.GUID, SiEItemAction.eSelect, SiEItemKind.eCAM));
      }

      return itemsToSend;
    }

    /// <summary>
    /// Sends a selection list message to the storage server, unless the list is null or empty.
    /// While SuppressMessages is set, the item list itself is never sent; only pending printer info
    /// or a forced device selection can go out then.
    /// </summary>
    private void SendStorageServerMessage(List<SiSStorageServerItemInfo> items)
    {
      if (items == null ||
          items.Count == 0)
      {
        return;
      }

      if (!SuppressMessages)
      {
        var msg = new SiSMessageWFASelectionListData();
        msg.selectionClickType = SiESelectionClickType.eMSGWithoutDoubleClick;
        msg.m_ServerItemInfoList = items;
        var isSendingPrinterInfoNecessary = SiCStackBlockModel.Instance.IsSendingPrinterInfoNecessary;
        // When printer info must be sent, it travels with the items under the print software
        // target kind. The block model is told before and after sending so it can prepare and then
        // mark the info as sent.
        if (isSendingPrinterInfoNecessary is true &&
            SiCStackBlockModel.Instance.PrinterInfo != null)
        {
          msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoPrintSoftware,
                                                         SiESelectionTargetKind.ePrintSoftware);
          SiCStackBlockModel.Instance.PreparePrinterInfoForSending();
          msg.m_PrintJobInfo = SiCStackBlockModel.Instance.PrinterInfo;
          SiCSelectionListManager.Instance.Send(msg);
          SiCStackBlockModel.Instance.PrinterInfoHasBeenSent();
        }
        else
        {
          msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoPrintSoftware);
          SiCSelectionListManager.Instance.Send(msg);
        }

        // After a real send, every pending blank, printing job and device list is replaced by an
        // empty one, since their entries were part of the batch just sent. An existing empty list
        // is kept as it is.
        if (_serverItemsBlankSelection == null ||
            _serverItemsBlankSelection.Count > 0)
        {
          _serverItemsBlankSelection = new List<SiSStorageServerItemInfo>();
        }
        if (_serverItemsPrintingJobSelection == null ||
            _serverItemsPrintingJobSelection.Count > 0)
        {
          _serverItemsPrintingJobSelection = new List<SiSStorageServerItemInfo>();
        }
        if (_serverItemsDeviceSelection == null ||
            _serverItemsDeviceSelection.Count > 0)
        {
          _serverItemsDeviceSelection = new List<SiSStorageServerItemInfo>();
        }
      }
      else
      {
        // With messages suppressed, printer info has priority. Otherwise only a device selection
        // forced by changed availability is sent, and its list is then emptied.
        var isSendingPrinterInfoNecessary = SiCStackBlockModel.Instance.IsSendingPrinterInfoNecessary;
        if (isSendingPrinterInfoNecessary is true &&
            SiCStackBlockModel.Instance.PrinterInfo != null)
        {
          var msg = new SiSMessageWFASelectionListData();
          msg.selectionClickType = SiESelectionClickType.eMSGWithoutDoubleClick;
          msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoPrintSoftware,
                                                         SiESelectionTargetKind.ePrintSoftware);
          SiCStackBlockModel.Instance.PreparePrinterInfoForSending();
          msg.m_PrintJobInfo = SiCStackBlockModel.Instance.PrinterInfo;
          SiCSelectionListManager.Instance.Send(msg);
          SiCStackBlockModel.Instance.PrinterInfoHasBeenSent();
        }
        else if (_forceSendingServerItemsDeviceSelection &&
                 _serverItemsDeviceSelection != null &&
                 _serverItemsDeviceSelection.Count > 0)
        {
          var msg = new SiSMessageWFASelectionListData();
          msg.selectionClickType = SiESelectionClickType.eMSGWithoutDoubleClick;
          msg.m_ServerItemInfoList = _serverItemsDeviceSelection;
          msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoPrintSoftware);
          SiCSelectionListManager.Instance.Send(msg);

          _serverItemsDeviceSelection = new List<SiSStorageServerItemInfo>();
        }
      }

      // The force flag serves one send attempt, whichever branch ran.
      _forceSendingServerItemsDeviceSelection = false;
    }

    /// <summary>
    /// Posts a workflow message asking for a new item. The stack collect level 2 handling of that
    /// message lives outside this class.
    /// </summary>
    private void DoNewItemButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionStackCollectLevel2(EWorkflowMessageMapLevel2StackCollect.eNewItem));
    }

    /// <summary>
    /// Only selected items that pass the current filters are considered, because the query reads
    /// the filtered view.
    /// </summary>
    private void DoDeleteItemsButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      var selectedItems = ItemCollectionView.Cast<SiCCAMRestorationInfoViewModel>().Where(item => item.IsSelected);
      if (selectedItems != null &&
          selectedItems.Count() > 0)
      {
        DeleteItems(selectedItems);
      }
    }

    private void DoArchiveItemsButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      var selectedItems = ItemCollectionView.Cast<SiCCAMRestorationInfoViewModel>().Where(item => item.IsSelected);
      if (selectedItems != null &&
          selectedItems.Count() > 0)
      {
        ArchiveItems(selectedItems);
      }
    }

    /// <summary>
    /// Row-level delete and archive buttons handle a single item from the command parameter. A
    /// parameter of any other type is ignored.
    /// </summary>
    private void DoItemDeleteLeftClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      if (e.Parameter is SiCCAMRestorationInfoViewModel item)
      {
        DeleteItems(new List<SiCCAMRestorationInfoViewModel> { item });
      }
    }

    private void DoItemArchiveLeftClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      if (e.Parameter is SiCCAMRestorationInfoViewModel item)
      {
        ArchiveItems(new List<SiCCAMRestorationInfoViewModel> { item });
      }
    }

    /// <summary>
    /// Export needs no confirmation. It is sent as a one-item eExport message, which goes out only
    /// when messages are not suppressed.
    /// </summary>
    private void DoItemExportLeftClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      if (e.Parameter is SiCCAMRestorationInfoViewModel item)
      {
        var serverItem = GetStorageServerItem(item.GUID, SiEItemAction.eExport, SiEItemKind.eCAM);
        SendStorageServerMessage(new List<SiSStorageServerItemInfo> { serverItem });
      }
    }

    /// <summary>
    /// Builds a storage server item with only GUID, action and kind set. Other fields such as the
    /// device group value keep their defaults.
    /// </summary>
    private SiSStorageServerItemInfo GetStorageServerItem(string guid, SiEItemAction action, SiEItemKind kind)
    {
      var serverItem = new SiSStorageServerItemInfo();
      serverItem.m_sGUID = guid;
      serverItem.m_eItemAction = action;
      serverItem.m_eItemKind = kind;
      return serverItem;
    }

    /// <summary>
    /// Asks for confirmation with a singular or plural text depending on the item count, then sends
    /// one eArchive item per item. Nothing happens if the list is empty or the user answers No.
    /// </summary>
    private void ArchiveItems(IEnumerable<SiCCAMRestorationInfoViewModel> items)
    {
      if (items.Count() > 0)
      {
        var messageBoxData = new SiSMessageBoxData();
        messageBoxData.eType = EMessageBoxType.eMBTYesNo;
        messageBoxData.sText = (items.Count() == 1
                                 ? SiCLanguageManager.TranslateString("IDS_ArchiveItemMsg")
                                 : SiCLanguageManager.TranslateString("IDS_ArchiveItemsMsg")) ?? string.Empty;
        SiCMessageBoxWindow.Show(System.Windows.Application.Current.MainWindow, messageBoxData, IntPtr.Zero);

        if (messageBoxData.eResult == EMessageBoxResult.eMBRYes)
        {
          // Archived items must not be kept on screen as current job items, so they are dropped
          // from that list before sending.
          if (_itemsForCurrentJob != null &&
              _itemsForCurrentJob.Count > 0)
          {
            _itemsForCurrentJob = _itemsForCurrentJob.Except(items, _restorationGUIDComparer).ToList();
          }

          var serverItemsToArchive = new List<SiSStorageServerItemInfo>();
          foreach (var item in items)
          {
            serverItemsToArchive.Add(GetStorageServerItem(item.GUID, SiEItemAction.eArchive, SiEItemKind.eCAM));
          }

          SendStorageServerMessage(serverItemsToArchive);
        }
      }
    }

    /// <summary>
    /// Deletes items that may be changed and are not part of another active job. Items used in such
    /// a job are counted and reported in an information box instead, and locked items are skipped
    /// without notice.
    /// </summary>
    private void DeleteItems(IEnumerable<SiCCAMRestorationInfoViewModel> itemsToDelete)
    {
      if (itemsToDelete == null ||
          itemsToDelete.Count() == 0)
      {
        return;
      }

      var countItemsUsedInActiveJob = 0;
      // The current job is recognised by its printing job info or by its blank. Its restorations
      // may still be deleted from here.
      var hasPrintingJobInfoForCurrentJob = SiCStackBlockModel.Instance?.PrintingJobInfoForCurrentJob != null;
      var hasBlankForCurrentJob = SiCStackBlockModel.Instance?.BlankForCurrentJob != null;

      var restorationsOfActiveJobs = new List<SManagedCamJobRestorationInstanceInfo>();
      // If the job query fails or returns nothing, no item counts as used elsewhere, and all
      // changeable items are offered for deletion.
      var jobCollection = _serverWrapper.GetJobCollection(out var hasFailed);
      if (!hasFailed &&
          jobCollection != null &&
          jobCollection.Count > 0)
      {
        foreach (var job in jobCollection)
        {
          // Archived jobs no longer block deletion.
          if (job.m_eProductionState == SiEProductionState.eArchived)
          {
            continue;
          }

          var isCurrentJob = false;
          if (hasPrintingJobInfoForCurrentJob &&
              job.m_bIsPrintingJob &&
              job.m_sPrintingJobInfoGUID == SiCStackBlockModel.Instance.PrintingJobInfoForCurrentJob.m_sPrintingJobGUID)
          {
            isCurrentJob = true;
          }
          else if (hasBlankForCurrentJob &&
                   !job.m_bIsPrintingJob &&
                   job.m_sBlankGUID == SiCStackBlockModel.Instance.BlankForCurrentJob.BlankGUID)
          {
            isCurrentJob = true;
          }

          if (!isCurrentJob)
          {
            // A failed restoration query for one job sets hasFailed and skips that job's
            // restorations. The flag is passed by reference and is reused for each later job.
            var jobRestorations = _serverWrapper.GetJobRestorationInstanceCollection(job.m_sJobGUID, ref hasFailed);
            if (!hasFailed &&
                jobRestorations != null &&
                jobRestorations.Count > 0)
            {
              restorationsOfActiveJobs.AddRange(jobRestorations);
            }
          }
        }
      }

      var serverItemsToDelete = new List<SiSStorageServerItemInfo>();
      foreach (var item in itemsToDelete)
      {
        if (item.AreChangesToJobAllowed)
        {
          var isUsedInActiveJob = false;
          foreach (var jobRestoration in restorationsOfActiveJobs)
          {
            if (item.GUID == jobRestoration.m_RestorationInstanceInfo.m_sId)
            {
              isUsedInActiveJob = true;
              countItemsUsedInActiveJob++;
              break;
            }
          }

          if (!isUsedInActiveJob)
          {
            serverItemsToDelete.Add(GetStorageServerItem(item.GUID, SiEItemAction.eDelete, SiEItemKind.eCAM));
          }
        }
      }

      // With no deletable items there is no confirmation, and deletion counts as confirmed so the
      // information box can still appear.
      var isDeletionConfirmed = true;
      if (serverItemsToDelete.Count > 0)
      {
        var messageBoxData = new SiSMessageBoxData();
        messageBoxData.eType = EMessageBoxType.eMBTYesNo;
        // The text follows the number of requested items, not of deletable ones. Example: 3
        // requested with 1 blocked asks in the plural about deleting items.
        messageBoxData.sText = (itemsToDelete.Count() == 1
                                 ? SiCLanguageManager.TranslateString("IDS_DeleteItemMsg")
                                 : SiCLanguageManager.TranslateString("IDS_DeleteItemsMsg")) ?? string.Empty;
        SiCMessageBoxWindow.Show(System.Windows.Application.Current.MainWindow, messageBoxData, IntPtr.Zero);
        isDeletionConfirmed = messageBoxData.eResult == EMessageBoxResult.eMBRYes;
      }

      if (isDeletionConfirmed)
      {
        if (countItemsUsedInActiveJob > 0)
        {
          var messageBoxData = new SiSMessageBoxData();
          messageBoxData.eType = EMessageBoxType.eMBTInformation;
          // The singular text is used only when exactly one item was requested and it was blocked.
          // Every other mix uses the plural text.
          messageBoxData.sText = (countItemsUsedInActiveJob == 1 && serverItemsToDelete.Count == 0
                                   ? SiCLanguageManager.TranslateString("IDS_NoDeleteItemUsedInActiveJob")
                                   : SiCLanguageManager.TranslateString("IDS_NoDeleteItemsUsedInActiveJob")) ?? string.Empty;
          SiCMessageBoxWindow.Show(System.Windows.Application.Current.MainWindow, messageBoxData, IntPtr.Zero);
        }

        if (serverItemsToDelete.Count > 0)
        {
          // Deleted items are removed from the current job list so that later removal from the
          // cache is not held back for them.
          if (_itemsForCurrentJob != null &&
              _itemsForCurrentJob.Count > 0)
          {
            _itemsForCurrentJob = _itemsForCurrentJob.Where(item => !serverItemsToDelete.Any(serverItemToDelete => serverItemToDelete.m_sGUID == item.GUID)).ToList();
          }

          SendStorageServerMessage(serverItemsToDelete);
        }
      }
    }
    #endregion

    #region Data Source
    /// <summary>
    /// All restorations known to this model. The grid sees them through ItemCollectionView, which
    /// sorts and filters without changing this collection.
    /// </summary>
    private ObservableCollection<SiCCAMRestorationInfoViewModel> _itemCollection = new ObservableCollection<SiCCAMRestorationInfoViewModel>();
    public ObservableCollection<SiCCAMRestorationInfoViewModel> ItemCollection => _itemCollection;

    public ListCollectionView ItemCollectionView { get; private set; }

    /// <summary>
    /// Checked state per production state filter, each held as the single element of an
    /// ObservableCollection. Both start checked, and states not listed here are never filtered out.
    /// </summary>
    public Dictionary<SiEProductionState, ObservableCollection<bool>> StatusFilters { get; } = new Dictionary<SiEProductionState, ObservableCollection<bool>>()
    {
      { SiEProductionState.eCompletedByMSR, new ObservableCollection<bool>{ true } },
      { SiEProductionState.eArchived, new ObservableCollection<bool>{ true } }
    };

    /// <summary>
    /// Active filters by name. FilterItems requires an item to pass every predicate in this map.
    /// </summary>
    private Dictionary<string, Predicate<SiCCAMRestorationInfoViewModel>> _filters = new Dictionary<string, Predicate<SiCCAMRestorationInfoViewModel>>();
    #endregion

    #region UI

    public bool SuppressMessages
    {
      get
      {
        return _suppressMessages;
      }
      set
      {
        _suppressMessages = value;
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Kann Fast-Forward ausgeführt werden?")]
    public bool IsFastForwardEnabled
    {
      get
      {
        return (bool)GetValue(IsFastForwardEnabledProperty);
      }
      private set
      {
        SetValue(IsFastForwardEnabledProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Gibt es aktive Filter?")]
    public bool IsFilteringActive
    {
      get
      {
        return (bool)GetValue(IsFilteringActiveProperty);
      }
      private set
      {
        SetValue(IsFilteringActiveProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Counter for Filter Items")]
    public string FilterCounterText
    {
      get
      {
        return (string)GetValue(FilterCounterTextProperty);
      }
      private set
      {
        // Value passed in is the number of visible items; the stored text adds the total. Example:
        // 5 visible of 20 becomes "(5 <IDS_From text> 20)".
        SetValue(FilterCounterTextProperty, "(" + value + " " + SiCLanguageManager.TranslateString("IDS_From").ToString() + " " + ItemCollection.Count.ToString() + ")");
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Wird als true gesetzt wenn midestens ein Filter aktiviert wird")]
    public bool CanFiltersReset
    {
      get
      {
        return (bool)GetValue(CanFiltersResetProperty);
      }
      private set
      {
        SetValue(CanFiltersResetProperty, value);
      }
    }

    public string SearchText
    {
      get
      {
        return (string)GetValue(searchTextProperty);
      }
      set
      {
        SetValue(searchTextProperty, value);
      }
    }

    /// <summary>
    /// Static callback for SearchText changes, forwarded to the instance.
    /// </summary>
    private static void SearchTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as SiCStackJobModel).HandleSearchTextChanged();
    }

    public Dictionary<UInt32, ObservableCollection<object>> MaterialClassFilters
    {
      get
      {
        return (Dictionary<UInt32, ObservableCollection<object>>)GetValue(MaterialClassFiltersProperty);
      }
      private set
      {
        SetValue(MaterialClassFiltersProperty, value);
      }
    }

    /// <summary>
    /// A newly assigned material class map changes the filter state, so the reset flag, counter and
    /// selection counts are recomputed.
    /// </summary>
    private static void MaterialClassFiltersPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as SiCStackJobModel).UpdateAfterFilterChange();
    }

    public bool? AreAllSelectableItemsSelected
    {
      get
      {
        return (bool?)GetValue(AreAllSelectableItemsSelectedProperty);
      }
      private set
      {
        SetValue(AreAllSelectableItemsSelectedProperty, value);
      }
    }

    public int DeletableSelectedItemsCount
    {
      get
      {
        return (int)GetValue(DeletableSelectedItemsCountProperty);
      }
      private set
      {
        SetValue(DeletableSelectedItemsCountProperty, value);
      }
    }

    /// <summary>
    /// Write-only. The view supplies its grid here so that scroll requests and selection passes can
    /// refer to it.
    /// </summary>
    public FenraNo.CustomControls.SiCDataGrid DataGrid
    {
      set
      {
        _dataGrid = value;
      }
    }

    /// <summary>
    /// Returns the latest selection snapshot. If the list is null, it is rebuilt from the items'
    /// IsSelected flags first.
    /// </summary>
    public List<SiCCAMRestorationInfoViewModel> SelectedItems
    {
      get
      {
        if (_selectedItemsList == null)
        {
          _selectedItemsList = new List<SiCCAMRestorationInfoViewModel>();
          foreach (var item in _itemCollection)
          {
            if (item.IsSelected)
            {
              _selectedItemsList.Add(item);
            }
          }
        }

        return _selectedItemsList;
      }
    }
    #endregion

    #region Selection Events

    /// <summary>
    /// Grid selection event entry point. It runs a full selection pass without routed command
    /// arguments.
    /// </summary>
    public void OnMultipleSelectionChanged(object source, RoutedEventArgs args)
    {
      DoSelectionChanged(source, null);
    }

    /// <summary>
    /// Ctrl+A selects all enabled items unless all are already selected, in which case nothing
    /// happens.
    /// </summary>
    public void OnCtrlAPressed()
    {
      if (AreAllSelectableItemsSelected != true)
      {
        DoBulkSelectionChanged(null, null);
      }
    }

    /// <summary>
    /// Forces the header state to true so that DoBulkSelectionChanged takes its deselect-all
    /// branch. It does nothing when nothing is selected.
    /// </summary>
    public void OnEscPressed()
    {
      if (AreAllSelectableItemsSelected != false)
      {
        AreAllSelectableItemsSelected = true;
        DoBulkSelectionChanged(null, null);
      }
    }

    /// <summary>
    /// Reacts to a new device type in the block model. It drops an unsuitable blank, queues a
    /// printing job select or deselect when switching to or from a printer, queues the device type
    /// selection, and runs a selection pass.
    /// </summary>
    public void OnSelectedDeviceChanged(SiEDeviceGroupType oldSelectedDeviceType)
    {
      SiSStorageServerItemInfo serverItem;
      var selectedDeviceType = SiCStackBlockModel.Instance.SelectedDeviceType;

      // Any DoSelectionChanged call made while the blank is cleared and the printing job list
      // rebuilt returns at once; the pass at the end covers all of it.
      var suppressDoSelectionChangedBeforeChange = _suppressDoSelectionChanged;
      _suppressDoSelectionChanged = true;

      // A blank stays selected only for a machining device type it is compatible with.
      if (SiCStackBlockModel.Instance.SelectedBlank != null)
      {
        if (!SiCStackBlockModel.Instance.IsMachiningDeviceType(selectedDeviceType) ||
            !SiCStackBlockModel.Instance.IsBlankCompatibleWithSelectedDeviceType(SiCStackBlockModel.Instance.SelectedBlank))
        {
          SiCStackBlockModel.Instance.SelectedBlank = null;
        }
      }

      if (!string.IsNullOrEmpty(SiCStackBlockModel.Instance?.PrinterInfo?.m_sPrintJobGUID))
      {
        if (_serverItemsPrintingJobSelection == null ||
            _serverItemsPrintingJobSelection.Count > 0)
        {
          _serverItemsPrintingJobSelection = new List<SiSStorageServerItemInfo>();
        }

        var isPrintingDeviceSelected = SiCStackBlockModel.Instance.IsPrintingDeviceType(selectedDeviceType);
        var wasPrintingDeviceSelected = SiCStackBlockModel.Instance.IsPrintingDeviceType(oldSelectedDeviceType);
        // Select when switching to a printer with valid printer info, deselect when switching
        // away. A switch between two printing types, or to a printer with invalid info, queues
        // nothing.
        var isPrintingJobSelectionChanged = (isPrintingDeviceSelected && !wasPrintingDeviceSelected && SiCStackBlockModel.Instance.IsPrinterInfoValid is true) ||
                                            (!isPrintingDeviceSelected && wasPrintingDeviceSelected);

        if (isPrintingJobSelectionChanged)
        {
          serverItem = new SiSStorageServerItemInfo();
          serverItem.m_sGUID = SiCStackBlockModel.Instance.PrinterInfo.m_sPrintJobGUID;
          serverItem.m_eItemKind = SiEItemKind.ePrintingJobInfo;
          serverItem.m_eItemAction = isPrintingDeviceSelected ? SiEItemAction.eSelect : SiEItemAction.eDeselect;
          _serverItemsPrintingJobSelection.Add(serverItem);
        }
      }

      _suppressDoSelectionChanged = suppressDoSelectionChangedBeforeChange;

      // Only the newest device type selection is kept. Any earlier unsent entry is discarded.
      if (_serverItemsDeviceSelection == null ||
          _serverItemsDeviceSelection.Count > 0)
      {
        _serverItemsDeviceSelection = new List<SiSStorageServerItemInfo>();
      }

      // Device type items carry no GUID; the selected type travels as its integer enum value.
      serverItem = new SiSStorageServerItemInfo();
      serverItem.m_sGUID = string.Empty;
      serverItem.m_eItemKind = SiEItemKind.eDeviceType;
      serverItem.m_eItemAction = SiEItemAction.eSelect;
      serverItem.m_iDeviceGroupTypeEnum = (int)selectedDeviceType;
      _serverItemsDeviceSelection.Add(serverItem);

      DoSelectionChanged(_dataGrid, null);
    }

    /// <summary>
    /// Queues a blank deselect for the old GUID and a select for the new one, then runs a selection
    /// pass. Nothing happens when both GUIDs are equal or the change was made with messages
    /// suppressed.
    /// </summary>
    public void OnSelectedBlankChanged(string selectedBlankGUID, string deselectedBlankGUID, bool suppressBlankSelectionMessage)
    {
      if (selectedBlankGUID != deselectedBlankGUID &&
          !suppressBlankSelectionMessage)
      {
        if (_serverItemsBlankSelection == null ||
            _serverItemsBlankSelection.Count > 0)
        {
          _serverItemsBlankSelection = new List<SiSStorageServerItemInfo>();
        }

        if (!string.IsNullOrEmpty(deselectedBlankGUID))
        {
          _serverItemsBlankSelection.Add(GetStorageServerItem(deselectedBlankGUID, SiEItemAction.eDeselect, SiEItemKind.eBlank));
        }

        if (!string.IsNullOrEmpty(selectedBlankGUID))
        {
          _serverItemsBlankSelection.Add(GetStorageServerItem(selectedBlankGUID, SiEItemAction.eSelect, SiEItemKind.eBlank));
        }

        DoSelectionChanged(_dataGrid, null);
      }
    }
    #endregion

    #region Fast Forward

    /// <summary>
    /// Works out whether fast forward can run: there must be selected items and a device type.
    /// Machining needs no manual blank and at least one auto job from the blank database, while
    /// printing needs a new job with valid printer info.
    /// </summary>
    public void UpdateIsFastForwardEnabled()
    {
      if (_selectedItemsList.Count == 0 ||
          SiCStackBlockModel.Instance.SelectedDeviceType == SiEDeviceGroupType.eDeviceUndefined)
      {
        IsFastForwardEnabled = false;
        return;
      }

      // A manually chosen blank rules out fast forward for machining devices, which pick their
      // blanks automatically.
      if (SiCStackBlockModel.Instance.SelectedDeviceType != SiEDeviceGroupType.ePrintingDevice &&
          SiCStackBlockModel.Instance.SelectedBlank != null)
      {
        IsFastForwardEnabled = false;
        return;
      }

      if (SiCStackBlockModel.Instance.SelectedDeviceType == SiEDeviceGroupType.ePrintingDevice)
      {
        IsFastForwardEnabled = SiCStackBlockModel.Instance.IsNewJob &&
                               SiCStackBlockModel.Instance.IsPrinterInfoValid is true;
        return;
      }

      // Asks the blank database for auto jobs on every call, so this check costs a database query.
      var deviceType = SiCStackBlockModel.Instance.SelectedDeviceType;
      var selectedItemsInfo = GetSelectedItemsForBlankDBQuery();
      var autoJobDataCollection = _blankDBWrapper.CreateAutoJobDataCollection(selectedItemsInfo, deviceType);
      IsFastForwardEnabled = autoJobDataCollection != null && autoJobDataCollection.Count > 0;
    }

    /// <summary>
    /// Starts the automated job creation. For printers one automation info is sent at once; for
    /// machining devices the auto jobs are rebuilt and handed to
    /// TryFillAutoJobMessageInfosAndSendMessage, which may pause for blow factor dialogs.
    /// </summary>
    private void DoFastForwardButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      _autoJobDeviceType = SiCStackBlockModel.Instance.SelectedDeviceType;
      if (_autoJobDeviceType == SiEDeviceGroupType.ePrintingDevice)
      {
        var isPrinterInfoValid = SiCStackBlockModel.Instance.IsPrinterInfoValid;
        if (isPrinterInfoValid is true &&
            SiCStackBlockModel.Instance?.PrinterInfo != null &&
            SiCStackBlockModel.Instance.PrinterInfo.m_uiBlankID != 0 &&
            _selectedItemsList != null &&
            _selectedItemsList.Count > 0)
        {
          var autoJobInfo = new VelleVan.Consts.SiSCAMJobAutomationInfo();
          autoJobInfo.m_uiBlankID = SiCStackBlockModel.Instance.PrinterInfo.m_uiBlankID;
          // Printing jobs are sent with a blow factor of 1 on all axes, an empty barcode, and
          // every selected item in a single entry.
          autoJobInfo.m_fBlowFactorX = autoJobInfo.m_fBlowFactorY = autoJobInfo.m_fBlowFactorZ = 1f;
          autoJobInfo.m_sBlowFactorBarcode = string.Empty;
          autoJobInfo.m_sRestorationGUIDList = new List<string>();
          foreach (var selectedItem in _selectedItemsList)
          {
            autoJobInfo.m_sRestorationGUIDList.Add(selectedItem.GUID);
          }

          var msg = new SiSMessageWFASelectionListData();
          msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoQCPrintControl);
          msg.m_JobAutomationInfoList = new List<VelleVan.Consts.SiSCAMJobAutomationInfo> { autoJobInfo };
          SiCSelectionListManager.Instance.Send(msg);
        }

        return;
      }

      // The auto job data is computed again rather than reused from UpdateIsFastForwardEnabled, so
      // it reflects the selection at the moment of the click.
      var selectedItemsInfo = GetSelectedItemsForBlankDBQuery();
      _autoJobDataCollection = _blankDBWrapper.CreateAutoJobDataCollection(selectedItemsInfo, _autoJobDeviceType);
      if (_autoJobDataCollection != null &&
          _autoJobDataCollection.Count > 0)
      {
        // A fresh info list is started unless the current one is already empty. A non-null list is
        // also what lets the fill method run.
        if (_autoJobMessageInfos == null ||
            _autoJobMessageInfos.Count > 0)
        {
          _autoJobMessageInfos = new List<VelleVan.Consts.SiSCAMJobAutomationInfo>();
        }

        TryFillAutoJobMessageInfosAndSendMessage();
      }
    }

    /// <summary>
    /// Builds one automation info per auto job, from the first entry that has no info yet. When a
    /// blank needs a user blow factor it opens the dialog and returns; OnBlowFactorControlConfirmed
    /// adds that info and calls back in. Once every entry has an info, the list is sent and the
    /// state is reset.
    /// </summary>
    private void TryFillAutoJobMessageInfosAndSendMessage()
    {
      if (_autoJobDataCollection == null ||
          _autoJobDataCollection.Count == 0 ||
          _autoJobMessageInfos == null)
      {
        return;
      }

      if (_autoJobMessageInfos.Count < _autoJobDataCollection.Count)
      {
        for (var index = _autoJobMessageInfos.Count; index < _autoJobDataCollection.Count; index++)
        {
          var autoJobData = _autoJobDataCollection.ElementAt(index);

          var blankID = autoJobData.BlankID();
          // Only the block ID of the blank description is used here; it decides whether a blow
          // factor is asked and which default applies.
          _blankDBWrapper.GetBlankDescription(blankID, out string _, out uint blockID, out uint _, out string _, out string _, out uint _);
          var blowFactorEnabled = _blankDBWrapper.IsBlowFactorEnabled(blockID);
          // eMC_XL2 devices never get the dialog and always take the default blow factor.
          if (blowFactorEnabled &&
              _autoJobDeviceType != SiEDeviceGroupType.eMC_XL2)
          {
            _blowFactorControl = new SiCCAMBlowFactorControl();
            _blowFactorControl.SaveButtonText = SiCLanguageManager.TranslateString("IDS_BL_Save");
            _blowFactorControl.HasCancelButton = true;
            _blowFactorControl.OnCanceled += OnBlowFactorControlCanceled;
            _blowFactorControl.OnConfirmed += OnBlowFactorControlConfirmed;
            _blowFactorControl.BlankID = blankID;

            // A popup still open from the previous blank is reused. Its new content is set by the
            // show timer 500 ms later instead of at once.
            var existingPopup = true;
            if (_blowFactorPopup == null || _blowFactorPopup.HasBeenClosed)
            {
              existingPopup = false;
              _blowFactorPopup = new SiCModalWindow();
              _blowFactorPopup.Title = SiCLanguageManager.TranslateString("IDS_eDT_TextInput_Enlargement");
              _blowFactorPopup.StylePattern = SiEStylePatternModalWindow.eSPReload;
            }

            if (existingPopup)
            {
              if(_blowFactorPopupShowTimer == null)
              {
                // This DispatcherTimer constructor starts the timer immediately, so creating it
                // and calling Start later both lead to one tick.
                _blowFactorPopupShowTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(500), DispatcherPriority.Normal, new EventHandler(BlowFactorPopupShowTimer_Tick), this.Dispatcher);
              }
              else
              {
                _blowFactorPopupShowTimer.Start();
              }
            }
            else
            {
              _blowFactorPopup.Content = _blowFactorControl;
              _blowFactorPopup.Show();
            }

            // Processing stops here until the user confirms or cancels. The infos collected so far
            // are kept.
            return;
          }

          var blowFactor = _blankDBWrapper.GetDefaultBlowFactor(blockID);

          var autoJobInfo = new VelleVan.Consts.SiSCAMJobAutomationInfo();
          autoJobInfo.m_uiBlankID = blankID;
          autoJobInfo.m_fBlowFactorX = autoJobInfo.m_fBlowFactorY = autoJobInfo.m_fBlowFactorZ = blowFactor;
          autoJobInfo.m_sBlowFactorBarcode = string.Empty;
          autoJobInfo.m_sRestorationGUIDList = autoJobData.RestorationCollection();
          _autoJobMessageInfos.Add(autoJobInfo);
        }
      }

      // Sends only when every auto job has an info. Example: 3 blanks with the second needing a
      // dialog send nothing until the dialog is confirmed and the third is added.
      if (_autoJobMessageInfos.Count == _autoJobDataCollection.Count)
      {
        var msg = new SiSMessageWFASelectionListData();
        msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoQCPrintControl);
        msg.m_JobAutomationInfoList = _autoJobMessageInfos;
        SiCSelectionListManager.Instance.Send(msg);
        _autoJobMessageInfos = new List<VelleVan.Consts.SiSCAMJobAutomationInfo>();

        _autoJobDataCollection = new List<SiManagedAutoJobData>();
        _autoJobDeviceType = SiEDeviceGroupType.eDeviceUndefined;

        // The popup is closed only after the whole batch is sent, since it was reused across
        // blanks.
        if (_blowFactorPopup != null)
        {
          _blowFactorPopup.Content = null;
          _blowFactorPopup.Close();
          _blowFactorPopup = null;
        }
      }
    }

    /// <summary>
    /// Places the waiting blow factor control into the reused popup and stops the timer until the
    /// next reuse starts it.
    /// </summary>
    private void BlowFactorPopupShowTimer_Tick(object sender, EventArgs args)
    {
      _blowFactorPopupShowTimer.Stop();
      _blowFactorPopup.Content = _blowFactorControl;
    }

    /// <summary>
    /// Cancelling abandons the whole fast-forward run: handlers are detached, the popup is closed,
    /// and all collected infos are discarded.
    /// </summary>
    private void OnBlowFactorControlCanceled(object sender, EventArgs e)
    {
      if (_blowFactorControl != null)
      {
        _blowFactorControl.OnCanceled -= OnBlowFactorControlCanceled;
        _blowFactorControl.OnConfirmed -= OnBlowFactorControlConfirmed;
        _blowFactorControl = null;
      }

      if (_blowFactorPopup != null)
      {
        _blowFactorPopup.Close();
        _blowFactorPopup = null;
      }

      _autoJobMessageInfos = new List<SiSCAMJobAutomationInfo>();
      _autoJobDataCollection = new List<SiManagedAutoJobData>();
      _autoJobDeviceType = SiEDeviceGroupType.eDeviceUndefined;
    }

    /// <summary>
    /// Adds the user's blow factor as the info for the next pending auto job, empties the popup for
    /// reuse, and resumes the fill loop.
    /// </summary>
    private void OnBlowFactorControlConfirmed(object sender, EventArgs e)
    {
      // If there is no pending entry, only the control is detached and the popup emptied; nothing
      // is added and the loop is not resumed.
      if (_autoJobDataCollection == null ||
          _autoJobDataCollection.Count == 0 ||
          _autoJobMessageInfos == null ||
          _autoJobMessageInfos.Count >= _autoJobDataCollection.Count)
      {
        _blowFactorControl.OnCanceled -= OnBlowFactorControlCanceled;
        _blowFactorControl.OnConfirmed -= OnBlowFactorControlConfirmed;
        _blowFactorControl = null;

        _blowFactorPopup.Content = null;
        return;
      }

      // The pending entry is the one whose index equals the number of infos collected so far.
      var autoJobData = _autoJobDataCollection.ElementAt(_autoJobMessageInfos.Count);
      var autoJobInfo = new VelleVan.Consts.SiSCAMJobAutomationInfo();
      autoJobInfo.m_uiBlankID = autoJobData.BlankID();
      autoJobInfo.m_sRestorationGUIDList = autoJobData.RestorationCollection();
      if (!string.IsNullOrWhiteSpace(_blowFactorControl.BlowFactorBarcode))
      {
        autoJobInfo.m_sBlowFactorBarcode = _blowFactorControl.BlowFactorBarcode;
      }
      // X and Y share one factor from the control, and Z has its own. A barcode is copied only if
      // it is not blank.
      autoJobInfo.m_fBlowFactorX = autoJobInfo.m_fBlowFactorY = _blowFactorControl.BlowFactorXY;
      autoJobInfo.m_fBlowFactorZ = _blowFactorControl.BlowFactorZ;
      _autoJobMessageInfos.Add(autoJobInfo);

      _blowFactorControl.OnCanceled -= OnBlowFactorControlCanceled;
      _blowFactorControl.OnConfirmed -= OnBlowFactorControlConfirmed;
      _blowFactorControl = null;

      _blowFactorPopup.Content = null;

      TryFillAutoJobMessageInfosAndSendMessage();
    }

    #endregion

    #region Blow Factor Query
    /// <summary>
    /// Answers a server request for a blow factor for one restoration and blank. It opens a dialog
    /// when the blank needs one, or else sends the default factor straight away.
    /// </summary>
    public void QueryBlowFactor()
    {
      if (_blowFactorQueryRestoration == null ||
          SiCStackBlockModel.Instance.BlowFactorQueryBlank == null)
      {
        return;
      }

      // This check and the default factor below are looked up by the query blank's MaterialID.
      var blowFactorEnabled = _blankDBWrapper.IsBlowFactorEnabled(SiCStackBlockModel.Instance.BlowFactorQueryBlank.MaterialID);
      if (blowFactorEnabled &&
          _blowFactorQueryRestoration.DeviceType != SiEDeviceGroupType.eMC_XL2)
      {
        _blowFactorControl = new SiCCAMBlowFactorControl();
        _blowFactorControl.SaveButtonText = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Ok");
        _blowFactorControl.HasCancelButton = false;
        _blowFactorControl.OnCanceled += OnQueryBlowFactorCanceled;
        _blowFactorControl.OnConfirmed += OnQueryBlowFactorConfirmed;
        _blowFactorControl.BlankID = SiCStackBlockModel.Instance.BlowFactorQueryBlank.BlankID;
        _blowFactorPopup = new SiCModalWindow();
        _blowFactorPopup.Title = SiCLanguageManager.TranslateString("IDS_eDT_TextInput_Enlargement");
        _blowFactorPopup.StylePattern = SiEStylePatternModalWindow.eSPReload;
        // The dialog offers neither cancel nor close, so it ends only through its confirm path.
        _blowFactorPopup.HasCloseButton = false;
        _blowFactorPopup.Content = _blowFactorControl;
        _blowFactorPopup.Show();

        // The override cursor is turned off while the dialog is open and restored by either
        // handler.
        SiCCursorManager.DisableOverrideCursor();
      }
      else
      {
        var autoJobInfo = new VelleVan.Consts.SiSCAMJobAutomationInfo();
        autoJobInfo.m_uiBlankID = SiCStackBlockModel.Instance.BlowFactorQueryBlank.BlankID;
        autoJobInfo.m_sRestorationGUIDList = new List<string>();
        autoJobInfo.m_sRestorationGUIDList.Add(_blowFactorQueryRestoration.GUID);
        var blowFactor = _blankDBWrapper.GetDefaultBlowFactor(SiCStackBlockModel.Instance.BlowFactorQueryBlank.MaterialID);
        autoJobInfo.m_fBlowFactorX = autoJobInfo.m_fBlowFactorY = autoJobInfo.m_fBlowFactorZ = blowFactor;
        autoJobInfo.m_sBlowFactorBarcode = string.Empty;

        var msg = new SiSMessageWFASelectionListData();
        msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoQCPrintControl);
        msg.m_JobAutomationInfoList = new List<VelleVan.Consts.SiSCAMJobAutomationInfo> { autoJobInfo };
        SiCSelectionListManager.Instance.Send(msg);

        // The request is answered, so the restoration and the block model's query blank are both
        // cleared.
        _blowFactorQueryRestoration = null;
        SiCStackBlockModel.Instance.SetBlankForBlowFactorQueryViaServerItem(null);
      }
    }

    /// <summary>
    /// Detaches, closes and clears the query dialog, restores the cursor, and drops the pending
    /// request without sending anything.
    /// </summary>
    private void OnQueryBlowFactorCanceled(object sender, EventArgs e)
    {
      if (_blowFactorControl != null)
      {
        _blowFactorControl.OnCanceled -= OnQueryBlowFactorCanceled;
        _blowFactorControl.OnConfirmed -= OnQueryBlowFactorConfirmed;
        _blowFactorControl = null;
      }

      if (_blowFactorPopup != null)
      {
        _blowFactorPopup.Content = null;
        _blowFactorPopup.Close();
        _blowFactorPopup = null;
      }

      SiCCursorManager.RestoreOverrideCursor();

      _blowFactorQueryRestoration = null;
      SiCStackBlockModel.Instance.SetBlankForBlowFactorQueryViaServerItem(null);
    }

    /// <summary>
    /// Builds the answer from the control before tearing it down, because the control's values are
    /// read to fill the message.
    /// </summary>
    private void OnQueryBlowFactorConfirmed(object sender, EventArgs e)
    {
      var autoJobInfo = new VelleVan.Consts.SiSCAMJobAutomationInfo();
      autoJobInfo.m_uiBlankID = _blowFactorControl.BlankID;
      autoJobInfo.m_sRestorationGUIDList = new List<string>();
      autoJobInfo.m_sRestorationGUIDList.Add(_blowFactorQueryRestoration.GUID);
      if (!string.IsNullOrWhiteSpace(_blowFactorControl.BlowFactorBarcode))
      {
        autoJobInfo.m_sBlowFactorBarcode = _blowFactorControl.BlowFactorBarcode;
      }
      autoJobInfo.m_fBlowFactorX = autoJobInfo.m_fBlowFactorY = _blowFactorControl.BlowFactorXY;
      autoJobInfo.m_fBlowFactorZ = _blowFactorControl.BlowFactorZ;

      var msg = new SiSMessageWFASelectionListData();
      msg.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eServerItemInfoQCPrintControl);
      msg.m_JobAutomationInfoList = new List<VelleVan.Consts.SiSCAMJobAutomationInfo> { autoJobInfo };

      if (_blowFactorControl != null)
      {
        _blowFactorControl.OnCanceled -= OnQueryBlowFactorCanceled;
        _blowFactorControl.OnConfirmed -= OnQueryBlowFactorConfirmed;
        _blowFactorControl = null;
      }

      if (_blowFactorPopup != null)
      {
        _blowFactorPopup.Content = null;
        _blowFactorPopup.Close();
        _blowFactorPopup = null;
      }

      // The cursor is restored and the popup closed before sending.
      SiCCursorManager.RestoreOverrideCursor();
      SiCSelectionListManager.Instance.Send(msg);

      _blowFactorQueryRestoration = null;
      SiCStackBlockModel.Instance.SetBlankForBlowFactorQueryViaServerItem(null);
    }
    #endregion

    #region Filter

    /// <summary>
    /// View filter. Hidden restorations and, if the parameter asks for it, items used in another
    /// job are always excluded. Selected items always pass the user filters, so a selection never
    /// disappears from view.
    /// </summary>
    private bool FilterItems(object obj)
    {
      var item = obj as SiCCAMRestorationInfoViewModel;

      if (!item.RestorationInfo.m_bIsVisible)
      {
        return false;
      }

      if (item.IsUsedInAnotherJob &&
          SiCAMParameterWrapper.HideItemsForOtherActiveJobs())
      {
        return false;
      }

      if (item.IsSelected)
      {
        return true;
      }

      // All named predicates must hold, and an empty filter map lets everything pass. Because of
      // the short-circuit, later predicates are not called once one fails.
      return _filters.Values.Aggregate(true, (prevValue, predicate) => prevValue && predicate(item));
    }

    /// <summary>
    /// The counter text is shown only while filtering is active; otherwise the old text stays
    /// unchanged.
    /// </summary>
    private void UpdateFilterCounterText()
    {
      if (!IsFilteringActive)
      {
        return;
      }

      FilterCounterText = ItemCollectionView.Count.ToString();
    }

    /// <summary>
    /// CanFiltersReset covers the filters the user can reset (status, date, material class).
    /// IsFilteringActive also counts a search.
    /// </summary>
    private void UpdateAfterFilterChange()
    {
      CanFiltersReset = IsStatusFilterActive() || IsDateFilterActive() || IsMaterialClassFilterActive();
      IsFilteringActive = CanFiltersReset || _filters.Keys.Contains(_searchFilterName);
      UpdateFilterCounterText();
      UpdateItemSelectabilityAndItemDeletability();
    }

    private void HandleSearchTextChanged()
    {
      if (SearchText == null)
      {
        return;
      }

      ApplySearchFilter();
      UpdateAfterFilterChange();
    }

    /// <summary>
    /// Splits the lowercased search text on spaces and keeps only words longer than two characters.
    /// Every kept word must appear in at least one of the item's text fields. Example: "ab smith
    /// 2024" searches "smith" and "2024" and ignores "ab".
    /// </summary>
    private void ApplySearchFilter()
    {
      var words = SearchText.ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

      words = words.Where(w => w.Count() > 2).ToArray();

      if (words.Count() > 0)
      {
        AddFilterAndRefresh(_searchFilterName, item =>
                            {
                              var patientName = item.Patient.ToLower();
                              var dentistName = item.Dentist.ToLower();
                              var materialName = item.MaterialName.ToLower();
                              var manufacturerName = item.ManufacturerName.ToLower();
                              var date = _dateTimeConverter.Convert(item.GeneratedAt, null, null, CultureInfo.CurrentCulture).ToString().ToLower();
                              var height = item.HeightZ.ToString().ToLower();
                              var device = _deviceConverter.Convert(item.DeviceType, null, null, CultureInfo.CurrentCulture).ToString().ToLower();
                              // Job type text is looked up by prefixing the item's
                              // StackRestorationType name with "IDS_", so it matches the
                              // translated label.
                              var jobtype = SiCLanguageManager.TranslateString("IDS_" + item.StackRestorationType.ToString(), null).ToString().ToLower();

                              foreach (var word in words)
                              {
                                if (!dentistName.Contains(word) &&
                                    !patientName.Contains(word) &&
                                    !materialName.Contains(word) &&
                                    !manufacturerName.Contains(word) &&
                                    !date.Contains(word) &&
                                    !height.Contains(word) &&
                                    !device.Contains(word) &&
                                    !jobtype.Contains(word))
                                {
                                  return false;
                                }
                              }

                              return true;
                            });
      }
      else
      {
        RemoveFilterAndRefresh(_searchFilterName);
      }
    }

    /// <summary>
    /// A DateTime shows items from that moment up to now, and DateTime.MinValue removes the filter.
    /// A list of dates shows the span from the earliest to the end of the latest day, and an empty
    /// list removes the filter.
    /// </summary>
    public void ApplyDateFilter(object filterParameter)
    {
      if (filterParameter is DateTime)
      {
        var startDate = (DateTime)filterParameter;

        if (startDate.Equals(DateTime.MinValue))
        {
          RemoveFilterAndRefresh(_dateRangeFilterName);
        }
        else
        {
          // DateTime.Now is read each time the predicate runs, so items created later still pass
          // on the next refresh.
          AddFilterAndRefresh(_dateRangeFilterName, item => item != null && item.GeneratedAt <= DateTime.Now && item.GeneratedAt >= startDate);
        }
      }
      else if (filterParameter is List<DateTime>)
      {
        //begin and end date
        var dateList = filterParameter as List<DateTime>;
        if (dateList == null)
        {
          return;
        }

        if (dateList.Count == 0)
        {
          RemoveFilterAndRefresh(_dateRangeFilterName);
        }
        else
        {
          //set timerange to whole day
          var maxDate = dateList.Max();
          // Extends the end to the last millisecond before the next day. Example: picks at
          // midnight on the 3rd and the 5th show items from 00:00 on the 3rd through 23:59:59.999
          // on the 5th.
          maxDate = maxDate.AddDays(1);
          maxDate = maxDate.AddMilliseconds(-1);

          var minDate = dateList.Min();

          AddFilterAndRefresh(_dateRangeFilterName, item => item.GeneratedAt >= minDate && item.GeneratedAt <= maxDate);
        }
      }

      UpdateAfterFilterChange();
    }

    private bool IsDateFilterActive()
    {
      return _filters.Keys.Contains(_dateRangeFilterName);
    }

    /// <summary>
    /// Reads the checked flag of a status filter. States outside the dictionary count as unchecked
    /// here, but the predicates never call this for them.
    /// </summary>
    private bool IsStatusSelected(SiEProductionState productionState)
    {
      switch (productionState)
      {
        case SiEProductionState.eCompletedByMSR:
          return StatusFilters[SiEProductionState.eCompletedByMSR][0];

        case SiEProductionState.eArchived:
          return StatusFilters[SiEProductionState.eArchived][0];

        default:
          return StatusFilters.ContainsKey(productionState) && StatusFilters[productionState][0];
      }
    }

    /// <summary>
    /// Updates one status checkbox and re-registers the status predicate, which shows items whose
    /// state is unlisted or checked. A state not in the dictionary changes nothing but still
    /// refreshes the filter flags.
    /// </summary>
    public void ApplyStatusFilter(SiEProductionState productionState, bool isSelected)
    {
      if (StatusFilters.ContainsKey(productionState))
      {
        StatusFilters[productionState][0] = isSelected;
        AddFilterAndRefresh(_statusFilterName, item =>
                            {
                              var pState = item.ProductionState;
                              return !StatusFilters.ContainsKey(pState) || IsStatusSelected(pState);
                            });
      }
      UpdateAfterFilterChange();
    }

    /// <summary>
    /// Sets every status checkbox to the same value and re-registers the predicate. With all
    /// unchecked, only items in unlisted states remain, apart from selected ones.
    /// </summary>
    public void SelectAllStatusFilters(bool Value)
    {
      foreach (var productionState in StatusFilters)
      {
        productionState.Value[0] = Value;
      }

      AddFilterAndRefresh(_statusFilterName, item =>
                          {
                            var pState = item.ProductionState;
                            return !StatusFilters.ContainsKey(pState) || IsStatusSelected(pState);
                          });
      UpdateAfterFilterChange();
    }

    /// <summary>
    /// The status filter counts as active only when it is registered and at least one checkbox is
    /// cleared. All checked behaves like no filter.
    /// </summary>
    private bool IsStatusFilterActive()
    {
      if (_filters.Keys.Contains(_statusFilterName))
      {
        var countState = StatusFilters.Values.Count(filter => filter[0]);
        return (countState != StatusFilters.Count);
      }

      return false;
    }

    /// <summary>
    /// Builds a new material class map from all current items.
    /// </summary>
    public void FillMaterialClassFilters()
    {
      MaterialClassFilters = SiCFilterListControlHelper.GetNewExpandedMaterialClassFilter(null, _itemCollection);
    }

    /// <summary>
    /// Updates one colour's checkbox and re-registers the material class predicate. Undefined items
    /// and colours missing from the map always pass, and an unknown colour ID changes nothing.
    /// </summary>
    public void FilterByMaterialClass(UInt32 colorID, bool isChecked)
    {
      if (MaterialClassFilters != null && MaterialClassFilters.ContainsKey(colorID))
      {
        MaterialClassFilters[colorID][1] = isChecked;
        AddFilterAndRefresh(_materialClassFilterName,
                            item =>
                            {
                              if (item.IsUndefined)
                              {
                                return true;
                              }

                              var color = item.MaterialClassGroupMPColorRGB;

                              return (!MaterialClassFilters.ContainsKey(color) || (bool)MaterialClassFilters[color][1]);
                            });
      }

      UpdateAfterFilterChange();
    }

    public void SelectAllMaterialClassFilters(bool Value)
    {
      if (MaterialClassFilters != null)
      {
        // Walks a list of the keys by index and sets each checked value; the variable named count
        // holds those keys.
        var count = MaterialClassFilters.Keys.ToList();
        for (var i = 0; i < MaterialClassFilters.Count; i++)
        {
          var materialClassFilterEntry = count[i];
          MaterialClassFilters[materialClassFilterEntry][1] = Value;
        }

        AddFilterAndRefresh(_materialClassFilterName,
                            item =>
                            {
                              if (item.IsUndefined)
                              {
                                return true;
                              }

                              var color = item.MaterialClassGroupMPColorRGB;

                              return (!MaterialClassFilters.ContainsKey(color) || (bool)MaterialClassFilters[color][1]);
                            });
      }
      UpdateAfterFilterChange();
    }

    /// <summary>
    /// Active only when the map exists, the filter is registered, and at least one colour is
    /// unchecked.
    /// </summary>
    private bool IsMaterialClassFilterActive()
    {
      if (MaterialClassFilters != null && _filters.Keys.Contains(_materialClassFilterName))
      {
        var countState = MaterialClassFilters.Values.Where(filter => (bool)filter[1]).Count();
        return (countState != MaterialClassFilters.Count);
      }

      return false;
    }

    /// <summary>
    /// Replaces any predicate with the same name, then refreshes the view so FilterItems runs again
    /// over all items.
    /// </summary>
    private void AddFilterAndRefresh(string name, Predicate<SiCCAMRestorationInfoViewModel> predicate)
    {
      if (_filters.Keys.Contains(name))
      {
        _filters.Remove(name);
      }

      _filters.Add(name, predicate);
      ItemCollectionView.Refresh();
    }

    /// <summary>
    /// Refreshes only if a filter was actually removed.
    /// </summary>
    private void RemoveFilterAndRefresh(string filtername)
    {
      if (_filters.Remove(filtername))
      {
        ItemCollectionView.Refresh();
      }
    }

    #endregion

    #region Item Collection
    /// <summary>
    /// Marks exactly the items whose GUID appears in the server list as used in another job and
    /// clears the mark on all others. A null or empty list clears every mark.
    /// </summary>
    private void UpdateIsUsedInAnotherJobViaServerItems(List<SiSStorageServerItemInfo> serverItems)
    {
      if (serverItems != null &&
          serverItems.Count > 0)
      {
        foreach (var item in _itemCollection)
        {
          var isUsedInAnotherJob = false;
          foreach (var serverItem in serverItems)
          {
            if (serverItem.m_sGUID == item.GUID)
            {
              isUsedInAnotherJob = true;
              break;
            }
          }

          item.IsUsedInAnotherJob = isUsedInAnotherJob;
        }
      }
      else
      {
        foreach (var item in _itemCollection)
        {
          item.IsUsedInAnotherJob = false;
        }
      }
    }

    /// <summary>
    /// Makes sure every CAM item the server lists for the current job is in the collection and in
    /// _itemsForCurrentJob. Items already present are only recorded; missing ones are loaded from
    /// the server and added as items to remove on reset.
    /// </summary>
    private void AddItemsForCurrentJobToCollectionViaServerItems(IEnumerable<SiSStorageServerItemInfo> serverItems)
    {
      if (serverItems == null ||
          serverItems.Count() == 0)
      {
        return;
      }

      // The filter is deferred and runs again each time serverItems is enumerated below. Checking
      // _itemsForCurrentJob first keeps those repeated runs from adding the same existing item
      // twice.
      serverItems = serverItems.Where(serverItem =>
      {
        if (serverItem.m_eItemKind != SiEItemKind.eCAM)
        {
          return false;
        }

        foreach (var itemsForCurrentJobItem in _itemsForCurrentJob)
        {
          if (itemsForCurrentJobItem.GUID == serverItem.m_sGUID)
          {
            return false;
          }
        }

        foreach (var itemCollectionItem in _itemCollection)
        {
          if (itemCollectionItem.GUID == serverItem.m_sGUID)
          {
            _itemsForCurrentJob.Add(itemCollectionItem);
            return false;
          }
        }

        return true;
      });

      // Nothing left means every listed item was already in the collection and has been recorded
      // above.
      if (serverItems == null ||
          serverItems.Count() == 0)
      {
        return;
      }

      // Loads the full restoration list from the server. If that fails, the missing items are not
      // added.
      var restorationInstanceCollection = _serverWrapper.GetRestorationInstanceCollection(out var hasFailed);
      if (hasFailed ||
          restorationInstanceCollection == null ||
          restorationInstanceCollection.Count == 0)
      {
        return;
      }

      // Archived restorations are never added for the current job.
      var serverRestorationInfos = restorationInstanceCollection.Where(restoration => !restoration.m_bIsArchived &&
                                                                                      serverItems.Any(serverItem => serverItem.m_sGUID == restoration.m_sId));

      if (serverRestorationInfos == null ||
          serverRestorationInfos.Count() == 0)
      {
        return;
      }

      var newItems = new List<SiCCAMRestorationInfoViewModel>();

      foreach (var serverRestorationInfo in serverRestorationInfos)
      {
        // Restorations are set up through their jobs before view models are built from them.
        if (!serverRestorationInfo.IsInitializedViaJobs())
        {
          serverRestorationInfo.InitializeViaJobs(null);
        }

        var newItem = new SiCCAMRestorationInfoViewModel(serverRestorationInfo);

        newItems.Add(newItem);

        _itemsForCurrentJob.Add(newItem);
      }

      // Added with removeAgainOnReset, so these items leave the list again on the next reset.
      AddToItemCollection(newItems, true);
    }

    /// <summary>
    /// Copies production state and preview GUID from the server data to every item with a matching
    /// GUID.
    /// </summary>
    private void UpdateStatus(IEnumerable<SManagedCamRestorationInfo> modifiedItems)
    {
      foreach (var modifiedItem in modifiedItems)
      {
        foreach (var item in _itemCollection)
        {
          if (item.GUID == modifiedItem.m_sId)
          {
            item.ProductionState = modifiedItem.m_eProductionState;
            item.PreviewGUID = modifiedItem.m_sPreviewGUID;
          }
        }
      }
    }

    /// <summary>
    /// Sorts cache updates into three groups: items to drop, items to add, and items needing only a
    /// status update.
    /// </summary>
    private void UpdateItems(List<SManagedCamRestorationInfo> updatedItems)
    {
      List<SiCCAMRestorationInfoViewModel> newItems = null;
      List<SiCCAMRestorationInfoViewModel> modifiedItems = null;
      List<SManagedCamRestorationInfo> updatedOnlyItems = null;
      foreach (var updatedItem in updatedItems)
      {
        var newItem = false;
        var modifiedItem = false;
        var updatedOnlyItem = false;
        // Archived items and items of a disabled device group go to the drop group.
        if (!FilterServerCache(updatedItem))
        {
          modifiedItem = true;
        }
        else if (SiCAMParameterWrapper.HideItemsForOtherActiveJobs())
        {
          // When items of other active jobs are hidden, a now-active item is dropped, and an
          // inactive one is added only if it is not present yet. An inactive item already present
          // gets no status update in this mode.
          if (SiCCAMActiveJobModel.Instance.IsActiveJob(updatedItem.m_eProductionState))
          {
            modifiedItem = true;
          }
          else
          {
            newItem = !_itemCollection.Any(item => item.GUID == updatedItem.m_sId);
          }
        }
        else
        {
          // Without that hiding, a passing item is only updated in place; it is neither added nor
          // removed here.
          updatedOnlyItem = true;
        }

        if (newItem)
        {
          if (newItems == null)
          {
            newItems = new List<SiCCAMRestorationInfoViewModel>();
          }
          newItems.Add(new SiCCAMRestorationInfoViewModel(updatedItem));
        }
        if (modifiedItem)
        {
          if (modifiedItems == null)
          {
            modifiedItems = new List<SiCCAMRestorationInfoViewModel>();
          }
          modifiedItems.Add(new SiCCAMRestorationInfoViewModel(updatedItem));
        }
        if (updatedOnlyItem)
        {
          if (updatedOnlyItems == null)
          {
            updatedOnlyItems = new List<SManagedCamRestorationInfo>();
          }
          updatedOnlyItems.Add(updatedItem);
        }
      }

      var viewUpdateRequired = false;

      if (modifiedItems != null &&
          modifiedItems.Count > 0)
      {
        // Drops use the default that keeps current-job items on screen.
        RemoveFromItemCollection(modifiedItems, true);
        viewUpdateRequired = true;
      }

      if (newItems != null &&
          newItems.Count > 0)
      {
        AddToItemCollection(newItems);
        DisableIncompatibleItems();
        viewUpdateRequired = true;
      }

      if (viewUpdateRequired)
      {
        UpdateItemSelectabilityAndItemDeletability();
      }
      if (updatedOnlyItems != null &&
          updatedOnlyItems.Count > 0)
      {
        UpdateStatus(updatedOnlyItems);
      }
    }

    /// <summary>
    /// Removes view models from the collection, then repairs every dependent list and display. With
    /// doNotRemoveItemsForCurrentJob set, current-job items are kept and queued in
    /// _itemsToRemoveOnReset, and if nothing else remains the method stops there.
    /// </summary>
    private void RemoveFromItemCollection(List<SiCCAMRestorationInfoViewModel> viewModelsToRemove,
                                          bool doNotRemoveItemsForCurrentJob = true)
    {
      if (viewModelsToRemove == null ||
          viewModelsToRemove.Count == 0)
      {
        return;
      }

      if (doNotRemoveItemsForCurrentJob)
      {
        if (_itemsForCurrentJob != null && _itemsForCurrentJob.Count > 0)
        {
          var viewModelsToRemoveButKeepCurrentJob = viewModelsToRemove.Except(_itemsForCurrentJob, _restorationGUIDComparer);
          // The queued items are the part of the request that belongs to the current job, so they
          // are removed on the next reset.
          _itemsToRemoveOnReset.AddRange(viewModelsToRemove.Except(viewModelsToRemoveButKeepCurrentJob, _restorationGUIDComparer).ToList());

          if (viewModelsToRemoveButKeepCurrentJob.Count() == 0)
          {
            return;
          }

          viewModelsToRemove = viewModelsToRemoveButKeepCurrentJob.ToList();
        }
      }

      // Only items that Remove reports as removed are counted. If none were, the dependent updates
      // below are skipped.
      var countRemovedItems = 0;
      foreach (var viewModel in viewModelsToRemove)
      {
        var removed = _itemCollection.Remove(viewModel);
        if (removed)
        {
          countRemovedItems++;
        }
      }

      if (countRemovedItems > 0)
      {
        var countSelectedItems = _selectedItemsList.Count;
        // Removed items leave the selection snapshot, the current-job list and the reset list, so
        // no later diff or reset refers to them.
        _selectedItemsList = _selectedItemsList.Except(viewModelsToRemove, _restorationGUIDComparer).ToList();
        _itemsForCurrentJob = _itemsForCurrentJob.Except(viewModelsToRemove, _restorationGUIDComparer).ToList();
        _itemsToRemoveOnReset = _itemsToRemoveOnReset.Except(viewModelsToRemove, _restorationGUIDComparer).ToList();

        SetRecommendedPrinterMaterial();

        // Removing the last selected items without a current-job blank also deselects the chosen
        // blank on the server, in the same way DoSelectionChanged does.
        if (countSelectedItems > 0 && 
            _selectedItemsList.Count == 0 &&
            SiCStackBlockModel.Instance.BlankForCurrentJob == null &&
            SiCStackBlockModel.Instance.SelectedBlank != null)
        {
          var blankGUID = SiCStackBlockModel.Instance.SelectedBlank.BlankGUID;
          var suppressBlankSelectionMessage = SiCStackBlockModel.Instance.SuppressMessages;
          SiCStackBlockModel.Instance.SuppressMessages = true;
          SiCStackBlockModel.Instance.SelectedBlank = null;
          SiCStackBlockModel.Instance.SuppressMessages = suppressBlankSelectionMessage;

          var serverItemToDeselect = GetStorageServerItem(blankGUID, SiEItemAction.eDeselect, SiEItemKind.eBlank);
          SendStorageServerMessage(new List<SiSStorageServerItemInfo> { serverItemToDeselect });
        }
        else if (SiCStackBlockModel.Instance.IsSendingPrinterInfoNecessary is true)
        {
          // Otherwise pending printer info is sent directly through the block model, since the
          // selection change is not passed through DoSelectionChanged.
          SiCStackBlockModel.Instance.PreparePrinterInfoForSending();
          SiCStackBlockModel.Instance.SendPrinterInfo();
          SiCStackBlockModel.Instance.PrinterInfoHasBeenSent();
        }

        ItemCollectionView.Refresh();
        SiCStackBlockModel.Instance.UpdateFitting();
        SetRecommendedMaterialClassGroupMP();
        // The material class map loses colours that no remaining item uses.
        MaterialClassFilters = SiCFilterListControlHelper.GetNewReducedMaterialClassFilter(MaterialClassFilters, _itemCollection, viewModelsToRemove);
        UpdateFilterCounterText();
        UpdateIsFastForwardEnabled();
      }
    }

    /// <summary>
    /// Adds items not yet present to the collection and updates filters and counts. With
    /// removeAgainOnReset they are queued for removal on reset; otherwise any earlier queued copy
    /// is dropped from that queue so they stay.
    /// </summary>
    private void AddToItemCollection(IEnumerable<SiCCAMRestorationInfoViewModel> viewModelsToAdd, bool removeAgainOnReset = false)
    {
      if (viewModelsToAdd == null ||
          viewModelsToAdd.Count() == 0)
      {
        return;
      }

      // Items already in the collection are skipped, so repeated cache events do not create
      // duplicates.
      viewModelsToAdd = viewModelsToAdd.Except(_itemCollection, _restorationGUIDComparer).ToList();

      if (viewModelsToAdd == null ||
          viewModelsToAdd.Count() == 0)
      {
        return;
      }

      foreach (var viewModel in viewModelsToAdd)
      {
        _itemCollection.Add(viewModel);
      }

      if (removeAgainOnReset)
      {
        _itemsToRemoveOnReset.AddRange(viewModelsToAdd);
      }
      else
      {
        _itemsToRemoveOnReset = _itemsToRemoveOnReset.Except(viewModelsToAdd, _restorationGUIDComparer).ToList();
      }

      // Server items that earlier named unknown GUIDs are replayed now, since they may refer to
      // the items just added.
      if (_serverItemsNotFound.Count > 0)
      {
        ProcessStorageServerMessage(_serverItemsNotFound);
      }

      // Adds colours of the new items to the existing material class map.
      MaterialClassFilters = SiCFilterListControlHelper.GetNewExpandedMaterialClassFilter(MaterialClassFilters, viewModelsToAdd);

      UpdateItemSelectabilityAndItemDeletability();
      UpdateFilterCounterText();
    }

    /// <summary>
    /// Returns the tab to a clean state for a new job or order. All item flags are reset, the
    /// selection is cleared, current-job items are removed, the block model is reset, and one
    /// selection pass is run with messages suppressed as requested.
    /// </summary>
    private void ResetCollectControl(bool isNewJob, bool suppressMessages = true)
    {
      var suppressMessagesBeforeChange = SuppressMessages;
      SuppressMessages = suppressMessages;
      foreach (var item in _itemCollection)
      {
        item.AreChangesToJobAllowed = true;
        item.RequireConfirmationForDeselection = false;
        item.IsEnabled = true;
        item.IsSelected = false;
        item.IsUsedInAnotherJob = false;
        item.EvaluationState = SiEEvaluationState.eOk;
      }

      _oldSelectedItemsList.Clear();
      _selectedItemsList.Clear();
      // Removal ignores the current-job protection here, because that list is about to be cleared.
      if (_itemsToRemoveOnReset.Count > 0)
      {
        RemoveFromItemCollection(_itemsToRemoveOnReset, doNotRemoveItemsForCurrentJob: false);
        _itemsToRemoveOnReset.Clear();
      }
      _itemsForCurrentJob.Clear();

      IsFastForwardEnabled = false;
      _serverItemsNotFound.Clear();

      // Resets device availability, device type, used-in-another-job marks, current job blank and
      // printing job info, printer settings and blank scrolling in the block model.
      SiCStackBlockModel.Instance.SetAvailableDevicesViaServerItems(null, true);
      SiCStackBlockModel.Instance.RequestSelectionOfDeviceType();
      SiCStackBlockModel.Instance.UpdateIsUsedInAnotherJobViaServerItems(null);
      SiCStackBlockModel.Instance.SetBlankForCurrentJobViaServerItem(null, false);
      SiCStackBlockModel.Instance.SetPrintingJobInfoForCurrentJobViaServerItem(null, false);
      SiCStackBlockModel.Instance.IsNewJob = isNewJob;
      SiCStackBlockModel.Instance.ResetPrinterSettings();
      SiCStackBlockModel.Instance.ScrollBlankIntoViewViaServerItem(null);

      // The selection pass runs while SuppressMessages has the requested value, so with the
      // default nothing from the reset is sent to the server.
      DoSelectionChanged(_dataGrid, null);

      // The previous SuppressMessages value is restored, and the device type may be changed again.
      SuppressMessages = suppressMessagesBeforeChange;
      SiCStackBlockModel.Instance.CanChangeSelectedDeviceType = true;
    }

    /// <summary>
    /// Applies a batch of server items in a fixed order: reset or new order, machine availability,
    /// device type, blanks and printing job, current job CAM items, then per-item actions. It ends
    /// with one selection pass. Messages and per-change selection passes stay off until that pass,
    /// so applying the batch does not send it back.
    /// </summary>
    public void ProcessStorageServerMessage(IEnumerable<SiSStorageServerItemInfo> serverItems)
    {
      if (serverItems == null ||
          serverItems.Count() == 0)
      {
        return;
      }

      // Both flags are set to false at the end, whatever their value was before.
      SuppressMessages = true;
      SiCStackBlockModel.Instance.SuppressMessages = true;
      var _suppressDoSelectionChangedBeforeChange = _suppressDoSelectionChanged;
      _suppressDoSelectionChanged = true;

      var someNewItemsWereAdded = false;

      // Only the first reset or new-order message is applied. eResetAll marks the batch as a new
      // item list to load, while eNewOrder only resets.
      foreach (var serverItem in serverItems)
      {
        if (serverItem.m_eItemKind == SiEItemKind.eGUIMessage)
        {
          if (serverItem.m_eItemAction == SiEItemAction.eResetAll ||
              serverItem.m_eItemAction == SiEItemAction.eNewOrder)
          {
            var order = serverItem.m_eItemAction == SiEItemAction.eNewOrder;
            ResetCollectControl(order, suppressMessages: true);
            someNewItemsWereAdded = !order;
            break;
          }
        }
      }

      // Active machines are applied with block messages on only for an ordinary batch. A changed
      // device type then forces its selection to be sent even though messages are otherwise
      // suppressed.
      var availableMachineItems = serverItems.Where(item => (item.m_eItemKind == SiEItemKind.eDeviceType &&
                                                             item.m_eItemAction == SiEItemAction.eProDBActiveMachines));

      if (availableMachineItems != null && availableMachineItems.Count() > 0)
      {
        bool itemsReceived = false;

        if (!someNewItemsWereAdded)
        {
          SiCStackBlockModel.Instance.SuppressMessages = false;
          var machineType = SiCStackBlockModel.Instance.SelectedDeviceType;
          itemsReceived = SiCStackBlockModel.Instance.SetAvailableDevicesViaServerItems(availableMachineItems.ToList(), true);
          _forceSendingServerItemsDeviceSelection = !(SiCStackBlockModel.Instance.SelectedDeviceType == machineType);
          SiCStackBlockModel.Instance.SuppressMessages = true;
        }
        else
        {
          itemsReceived = SiCStackBlockModel.Instance.SetAvailableDevicesViaServerItems(availableMachineItems.ToList());
        }

        // The availability list is kept only if the block model accepted it, and it makes the next
        // selection pass note the change.
        if (itemsReceived)
        {
          _serverItemsDeviceAvailability = availableMachineItems.ToList();
        }
      }

      var someItemsWereSelectedOrDeselected = false;
      var someItemsWereSelected = false;
      var shouldDisablePhaseBar = false;
      foreach (var serverItem in serverItems)
      {
        if (serverItem.m_eItemKind == SiEItemKind.eDeviceType)
        {
          // A reset or import of the device type locks the device type selection once the batch is
          // done.
          if (serverItem.m_eItemAction == SiEItemAction.eResetSelection ||
              serverItem.m_eItemAction == SiEItemAction.eImport)
          {
            shouldDisablePhaseBar = true;
          }

          if (serverItem.m_eItemAction == SiEItemAction.eSelect ||
              serverItem.m_eItemAction == SiEItemAction.eImport)
          {
            someItemsWereSelectedOrDeselected = true;
            // The result of the last device select or import decides someItemsWereSelected.
            someItemsWereSelected = SiCStackBlockModel.Instance.RequestSelectionOfDeviceType((SiEDeviceGroupType)serverItem.m_iDeviceGroupTypeEnum,
                                                                                             suppressOtherSelectionMessages: true);
          }
        }
      }

      List<SiSStorageServerItemInfo> _itemsUsedInAnotherJob = null;
      SiSStorageServerItemInfo scrollToItem = null;
      foreach (var serverItem in serverItems)
      {
        if (serverItem.m_eItemKind == SiEItemKind.eBlank)
        {
          if (serverItem.m_eItemAction == SiEItemAction.eSelect ||
              serverItem.m_eItemAction == SiEItemAction.eImport ||
              serverItem.m_eItemAction == SiEItemAction.eNewJob)
          {
            // The second argument is true only when no device type was selected in this batch.
            SiCStackBlockModel.Instance.SetBlankForCurrentJobViaServerItem(serverItem, !someItemsWereSelectedOrDeselected);
          }
          else if (serverItem.m_eItemAction == SiEItemAction.eItemUsedInOtherJob)
          {
            if (_itemsUsedInAnotherJob == null)
            {
              _itemsUsedInAnotherJob = new List<SiSStorageServerItemInfo>();
            }
            _itemsUsedInAnotherJob.Add(serverItem);
          }
          else if (serverItem.m_eItemAction == SiEItemAction.eDetermineBlowFactor)
          {
            SiCStackBlockModel.Instance.SetBlankForBlowFactorQueryViaServerItem(serverItem);
          }
          else if (serverItem.m_eItemAction == SiEItemAction.eScrollIntoViewIfItemIsAvailableAsync)
          {
            scrollToItem = serverItem;
          }
        }
        else if (serverItem.m_eItemKind == SiEItemKind.ePrintingJobInfo)
        {
          if (serverItem.m_eItemAction == SiEItemAction.eSelect ||
              serverItem.m_eItemAction == SiEItemAction.eImport ||
              serverItem.m_eItemAction == SiEItemAction.eNewJob)
          {
            SiCStackBlockModel.Instance.SetPrintingJobInfoForCurrentJobViaServerItem(serverItem, !someItemsWereSelectedOrDeselected);
          }
        }
      }

      if (_itemsUsedInAnotherJob != null && _itemsUsedInAnotherJob.Count > 0)
      {
        SiCStackBlockModel.Instance.UpdateIsUsedInAnotherJobViaServerItems(_itemsUsedInAnotherJob);
      }

      if (scrollToItem != null)
      {
        SiCStackBlockModel.Instance.ScrollBlankIntoViewViaServerItem(scrollToItem);
      }
      
      // After an eResetAll, the CAM items the server selects for the job are loaded into the
      // collection before their actions are applied below.
      if (someNewItemsWereAdded)
      {
        var addItems = serverItems.Where(serverItem =>
                                         {
                                           if (serverItem.m_eItemKind == SiEItemKind.eCAM)
                                           {
                                             return serverItem.m_eItemAction == SiEItemAction.eSelect ||
                                                    serverItem.m_eItemAction == SiEItemAction.eImport ||
                                                    serverItem.m_eItemAction == SiEItemAction.eSelectButRequireConfirmationForDeselection;
                                           }
                                           return false;
                                         });

        AddItemsForCurrentJobToCollectionViaServerItems(addItems);
      }

      List<SiSStorageServerItemInfo> itemsUsedInAnotherJob = null;
      List<SiSStorageServerItemInfo> itemsSetToSelected = null;
      List<SiSStorageServerItemInfo> itemsSetToDeselected = null;
      SiCCAMRestorationInfoViewModel scrollTo = null;
      var blowFactorQueryRequested = false;
      // Applies each CAM item action to the item with the matching GUID. GUIDs not found are kept
      // in _serverItemsNotFound for a later replay, and found ones are removed from it.
      foreach (var serverItem in serverItems)
      {
        if (serverItem.m_eItemKind == SiEItemKind.eCAM)
        {
          if (serverItem.m_eItemAction == SiEItemAction.eSelect ||
              serverItem.m_eItemAction == SiEItemAction.eImport ||
              serverItem.m_eItemAction == SiEItemAction.eSelectButRequireConfirmationForDeselection ||
              serverItem.m_eItemAction == SiEItemAction.eDetermineBlowFactor ||
              serverItem.m_eItemAction == SiEItemAction.eDeselect ||
              serverItem.m_eItemAction == SiEItemAction.eItemUsedInOtherJob ||
              serverItem.m_eItemAction == SiEItemAction.eScrollIntoViewIfItemIsAvailableAsync)
          {
            bool itemHasBeenFound = false;
            // Select-type actions apply only to items that evaluate as enabled for the current
            // device type. A rejected item still counts as found.
            var itemsMustBeSelectable = serverItem.m_eItemAction == SiEItemAction.eSelect ||
                                        serverItem.m_eItemAction == SiEItemAction.eImport ||
                                        serverItem.m_eItemAction == SiEItemAction.eSelectButRequireConfirmationForDeselection;
            foreach (var item in _itemCollection)
            {
              if (item.GUID == serverItem.m_sGUID)
              {
                itemHasBeenFound = true;

                var state = EvaluateRestoration(item, SiCStackBlockModel.Instance.SelectedDeviceType);

                var isEnabled = (state == SiEEvaluationState.eOk ||
                                 state == SiEEvaluationState.eNotActiveDC);

                if (itemsMustBeSelectable && !isEnabled)
                {
                  break;
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eSelect)
                {
                  item.IsSelected = true;
                  item.IsEnabled = true;
                  item.AreChangesToJobAllowed = true;
                  item.RequireConfirmationForDeselection = false;
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eImport)
                {
                  // An import selects the item and locks it, so it cannot be changed in this job
                  // or deleted.
                  item.IsSelected = true;
                  item.IsEnabled = false;
                  item.AreChangesToJobAllowed = false;
                  item.RequireConfirmationForDeselection = false;
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eSelectButRequireConfirmationForDeselection)
                {
                  item.IsSelected = true;
                  item.IsEnabled = true;
                  item.AreChangesToJobAllowed = true;
                  item.RequireConfirmationForDeselection = true;
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eDetermineBlowFactor)
                {
                  // Only the first blow factor request in a batch is kept. The dialog opens after
                  // the selection pass, once messages are on again.
                  if (_blowFactorQueryRestoration == null &&
                      item != null)
                  {
                    _blowFactorQueryRestoration = item;
                    blowFactorQueryRequested = true;
                  }
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eDeselect)
                {
                  item.IsSelected = false;
                  item.AreChangesToJobAllowed = true;
                  item.IsEnabled = true;
                  item.RequireConfirmationForDeselection = false;
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eItemUsedInOtherJob)
                {
                  if (itemsUsedInAnotherJob == null)
                  {
                    itemsUsedInAnotherJob = new List<SiSStorageServerItemInfo>();
                  }
                  itemsUsedInAnotherJob.Add(serverItem);
                }
                else if (serverItem.m_eItemAction == SiEItemAction.eScrollIntoViewIfItemIsAvailableAsync)
                {
                  // Scrolling is remembered only for items the grid currently shows. It runs at
                  // the end, after filters have had their chance to change.
                  if (_dataGrid?.Items != null &&
                      _dataGrid.Items.Count > 0 &&
                      _dataGrid.Items.Contains(item))
                  {
                    scrollTo = item;
                  }
                }

                break;
              }
            }

            // The list name covers any found item, whatever its action.
            if (itemHasBeenFound)
            {
              if (itemsSetToSelected == null)
              {
                itemsSetToSelected = new List<SiSStorageServerItemInfo>();
              }

              itemsSetToSelected.Add(serverItem);
            }
            else
            {
              if (itemsSetToDeselected == null)
              {
                itemsSetToDeselected = new List<SiSStorageServerItemInfo>();
              }

              itemsSetToDeselected.Add(serverItem);
            }
          }
        }
      }

      if (itemsUsedInAnotherJob != null && itemsUsedInAnotherJob.Count > 0)
      {
        _itemsUsedInAnotherJobAsServerItems = itemsUsedInAnotherJob;
      }

      if (itemsSetToSelected != null && itemsSetToSelected.Count > 0)
      {
        _serverItemsNotFound = _serverItemsNotFound.Except(itemsSetToSelected, _serverItemComparer).ToList();
      }

      if (itemsSetToDeselected != null && itemsSetToDeselected.Count > 0)
      {
        // Union keeps each not-found item only once when the same batch arrives again.
        _serverItemsNotFound = _serverItemsNotFound.Union(itemsSetToDeselected, _serverItemComparer).ToList();
      }

      // The selection pass still runs with SuppressMessages on, so it updates local state and the
      // GUI timer without sending the server's own selection back.
      _suppressDoSelectionChanged = _suppressDoSelectionChangedBeforeChange;
      DoSelectionChanged(_dataGrid, null);

      if (shouldDisablePhaseBar)
      {
        SiCStackBlockModel.Instance.CanChangeSelectedDeviceType = false;
      }

      SuppressMessages = false;
      SiCStackBlockModel.Instance.SuppressMessages = false;
      if (blowFactorQueryRequested)
      {
        QueryBlowFactor();
      }

      if (scrollTo != null)
      {
        if (_dataGrid?.Items != null &&
            _dataGrid.Items.Count > 0 &&
            _dataGrid.Items.Contains(scrollTo))
        {
          _dataGrid.ScrollIntoView(scrollTo);
        }
      }
    }
    #endregion

    #region Compatibility

    /// <summary>
    /// Strict check used for device type decisions: every selected item must evaluate as eOk. A
    /// locked item, which evaluates as eNotActiveDC, makes this false.
    /// </summary>
    public bool AreAllSelectedItemsCompatible(SiEDeviceGroupType machineType)
    {
      foreach (var item in _itemCollection)
      {
        if (item.IsSelected)
        {
          var state = EvaluateRestoration(item, machineType);

          if (state != SiEEvaluationState.eOk)
          {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Re-evaluates every item for the selected device type. Only eOk items stay enabled; selected
    /// items are kept for eOk or eNotActiveDC and deselected otherwise. Returns whether any item
    /// was deselected.
    /// </summary>
    private bool DisableIncompatibleItems()
    {
      bool isEnabled;
      bool isSelectedItemEnabled;
      var clearSelection = false;

      foreach (var item in _itemCollection)
      {
        item.EvaluationState = EvaluateRestoration(item, SiCStackBlockModel.Instance.SelectedDeviceType);
        isEnabled = item.EvaluationState == SiEEvaluationState.eOk;
        isSelectedItemEnabled = (item.EvaluationState == SiEEvaluationState.eOk || item.EvaluationState == SiEEvaluationState.eNotActiveDC);

        if (item.IsSelected && !isSelectedItemEnabled)
        {
          item.IsSelected = false;
          clearSelection = true;
        }

        item.IsEnabled = isEnabled;
      }

      return clearSelection;
    }

    /// <summary>
    /// Converts the selected items from SelectedItems into the blank database's restoration data,
    /// or returns an empty list.
    /// </summary>
    public List<SiManagedRestorationData> GetSelectedItemsForBlankDBQuery()
    {
      List<SiManagedRestorationData> selectedItems;

      if (SelectedItems != null &&
          SelectedItems.Count > 0)
      {
        selectedItems = SelectedItems.Select(item => SManagedCamRestorationInfo.ConvertIntoSiManagedRestorationData(item.RestorationInfo)).ToList();
      }
      else
      {
        selectedItems = new List<SiManagedRestorationData>();
      }

      return selectedItems;
    }

    /// <summary>
    /// Locked items get eNotActiveDC without a database query. All others are judged by the blank
    /// database from their data, device type and validity against the given device type.
    /// </summary>
    private SiEEvaluationState EvaluateRestoration(SiCCAMRestorationInfoViewModel item, SiEDeviceGroupType deviceType)
    {
      SiEEvaluationState state;
      if (!item.AreChangesToJobAllowed)
      {
        state = SiEEvaluationState.eNotActiveDC;
      }
      else
      {
        state = _blankDBWrapper.EvaluateRestoration(SManagedCamRestorationInfo.ConvertIntoSiManagedRestorationData(item.RestorationInfo),
                                                    item.DeviceType,
                                                    item.IsValid,
                                                    deviceType);
      }

      return state;
    }
    #endregion

    #region Server Cache Data

    /// <summary>
    /// Cache filter: archived restorations never pass, and eMC_XL2 or printing restorations pass
    /// only when that device group is enabled by parameter.
    /// </summary>
    private bool FilterServerCache(SManagedCamRestorationInfo item)
    {
      if (item.m_bIsArchived)
      {
        return false;
      }

      bool filterByDeviceGroup;
      switch (item.m_eDeviceType)
      {
        case SiEDeviceGroupType.eMC_XL2:
          filterByDeviceGroup = SiCAMParameterWrapper.IsMCXL2Enabled();
          break;

        case SiEDeviceGroupType.ePrintingDevice:
          filterByDeviceGroup = SiCAMParameterWrapper.Is3DPrinterEnabled();
          break;

        default:
          filterByDeviceGroup = true;
          break;
      }

      if (!filterByDeviceGroup)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Adds cache restorations that pass the filter, leaving out items of active jobs when the
    /// parameter hides them. Each restoration is set up through its jobs first. Incompatibility and
    /// counts are updated only if something was added.
    /// </summary>
    private void OnServerCacheRestorationsAdded(object sender, RestorationsChangedEventArgs e)
    {
      if (e == null || e.Restorations == null || e.Restorations == null)
      {
        return;
      }

      var serverRestorations = e.Restorations.Where(FilterServerCache).ToList();
      if (serverRestorations == null || serverRestorations.Count == 0)
      {
        return;
      }

      foreach (var restoration in serverRestorations)
      {
        if (!restoration.IsInitializedViaJobs())
        {
          restoration.InitializeViaJobs(null);
        }
      }

      var newItems = new List<SiCCAMRestorationInfoViewModel>();
      if (SiCAMParameterWrapper.HideItemsForOtherActiveJobs())
      {
        foreach (var restoration in serverRestorations)
        {
          if (!SiCCAMActiveJobModel.Instance.IsActiveJob(restoration.m_eProductionState))
          {
            newItems.Add(new SiCCAMRestorationInfoViewModel(restoration));
          }
        }
      }
      else
      {
        foreach (var restoration in serverRestorations)
        {
          newItems.Add(new SiCCAMRestorationInfoViewModel(restoration));
        }
      }

      // AddToItemCollection already skips items that are present, so repeated cache events leave
      // the collection unchanged.
      if (newItems.Count > 0)
      {
        AddToItemCollection(newItems);
        DisableIncompatibleItems();
        UpdateItemSelectabilityAndItemDeletability();
      }
    }

    /// <summary>
    /// Builds view models from the removed restorations and removes them with current-job items
    /// kept.
    /// </summary>
    private void OnServerCacheRestorationsRemoved(object sender, RestorationsChangedEventArgs e)
    {
      if (e == null || e.Restorations == null || e.Restorations == null)
      {
        return;
      }

      var serverRestorations = e.Restorations.Where(FilterServerCache).ToList();
      if (serverRestorations != null && serverRestorations.Count > 0)
      {
        var addModels = new List<SiCCAMRestorationInfoViewModel>();

        foreach (var restoration in serverRestorations)
        {
          addModels.Add(new SiCCAMRestorationInfoViewModel(restoration));
        }

        RemoveFromItemCollection(addModels);
        UpdateItemSelectabilityAndItemDeletability();
      }
    }

    /// <summary>
    /// Passes the updated restorations to UpdateItems, which decides per item whether to drop, add
    /// or update it.
    /// </summary>
    private void OnServerCacheRestorationsUpdated(object sender, RestorationsChangedEventArgs e)
    {
      if (e == null || e.Restorations == null || e.Restorations == null)
      {
        return;
      }

      UpdateItems(e.Restorations);
    }
    #endregion
  }
}
