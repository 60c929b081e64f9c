/*
 * A single shared view model backs a DataGrid-based archive list of stack jobs. Its static
 * constructor creates the instance and binds six routed commands at class level for every
 * DataGrid, so each grid that raises them reaches this one instance. Selection, delete, restore,
 * sort and deselect commands rebuild SelectedView from the grid's selected rows and send it
 * through SiCSelectionListManager. Incoming job-list items either become rows or, in JLMM_JOBLIST
 * mode, only toggle the OptimizedHeight column. Menu messages pass through a command queue that
 * sets or clears Search and SearchText. After each list batch, ListUpdateCompleted rebuilds the
 * preview thumbnails and re-sorts the view when a sorted property changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SelectionList;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Managers;
using SiCommonGUI.Helpers;
using FenraNo;
using FenraNo.Base;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStackArchiveJobModel : SiCExtendedSelectionListViewModel<SiCStackJobInfoViewModel, SiSStackJobInfo>, SiIMonolithicList
    {
        /// <summary>
        /// Set by OnItemPropertyChanged when a changed item property affects the current sort.
        /// ListUpdateCompleted resets it and refreshes the view once per batch instead of on every
        /// property change.
        /// </summary>
        private bool _sortedPropertyChanged;

        /// <summary>
        /// Sub menu message queue
        /// </summary>
        private SiCCommandQueue<SiSMessageGUIMenuData> _messageQueuePatientSearch;

        /// <summary>
        /// Current search patient step gui element key
        /// </summary>
        private SiCMenuKey _searchPatientStepMenuKey;

        #region Dependency Properties

        /// <summary>
        /// True while a patient-archive search menu item exists; set and cleared by
        /// messageQueuePatientSearch_ProcessCommand.
        /// </summary>
        public static readonly DependencyProperty searchProperty =
            DependencyProperty.Register("Search", typeof(bool), typeof(SiCStackArchiveJobModel));
        public bool Search
        {
            get { return (bool)GetValue(searchProperty); }
            set { SetValue(searchProperty, value); }
        }

        public static readonly DependencyProperty searchTextProperty =
            DependencyProperty.Register("SearchText", typeof(string), typeof(SiCStackArchiveJobModel));
        public string SearchText
        {
            get { return (string)GetValue(searchTextProperty); }
            set { SetValue(searchTextProperty, value); }
        }

        /// <summary>
        /// Preview entries for all jobs whose restoration thumbnail GUID is usable; UpdateContent
        /// edits this list in place, which raises no change notification.
        /// </summary>
        private List<JobThumbnail> _previewThumbnailList;
        public List<JobThumbnail> PreviewThumbnailList
        {
            get { return _previewThumbnailList; }
            set
            {
                _previewThumbnailList = value;
                OnPropertyChanged("PreviewThumbnailList");
            }
        }

        private List<JobThumbnail> _selectedThumbnail;
        /// <summary>
        /// Thumbnails for the selected jobs only; UpdateThumbnails assigns a new list each time, so
        /// the setter's notification fires.
        /// </summary>
        public List<JobThumbnail> SelectedThumbnail
        {
            get { return _selectedThumbnail; }
            set
            {
                _selectedThumbnail = value;
                OnPropertyChanged("SelectedThumbnail");
            }
        }

        private List<SiSStackJobInfo> _selectedView;
        /// <summary>
        /// The job infos sent as the current selection; the handlers clear and refill this list in
        /// place.
        /// </summary>
        private List<SiSStackJobInfo> SelectedView
        {
            get { return _selectedView; }
            set { _selectedView = value; OnPropertyChanged("SelectedView"); }
        }
        [Browsable(true)]
        [Category("Evvovik"), Description("Dieses Property gib die Sichtbarkeit der Column OptimizedHeight vor. Diese wird abhaengig von der aktuell gewaehlten Maschine angezeigt oder ausgeblendet.")]
        public Visibility OptimizedHeightColumnVisibility
        {
            get { return (Visibility)GetValue(OptimizedHeightColumnVisibilityProperty); }
            set { SetValue(OptimizedHeightColumnVisibilityProperty, value); }
        }
        /// <summary>
        /// Defaults to Collapsed; SetOptimizedHeightColumnVisibiliyByDevice switches it with
        /// SetCurrentValue, which keeps any binding on the property intact.
        /// </summary>
        public static readonly DependencyProperty OptimizedHeightColumnVisibilityProperty =
            DependencyProperty.Register("OptimizedHeightColumnVisibility", typeof(Visibility), typeof(SiCStackArchiveJobModel),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        #endregion //Dependency Properties

        #region Commands

        /// <summary>
        /// Raised from inside a DataGrid; the static constructor binds each command to this
        /// instance's Do/Can handlers.
        /// </summary>
        private static readonly RoutedUICommand itemLeftClickedCommand = new RoutedUICommand("ItemLeftClicked", "ItemLeftClickedCommand",
            typeof(SiCStackArchiveJobModel));

        private static readonly RoutedUICommand selectionChangedCommand = new RoutedUICommand("stackJob", "SelectionChangedCommand",
            typeof(SiCStackArchiveJobModel));

        private static readonly RoutedUICommand itemDeleteLeftClickedCommand = new RoutedUICommand("itemDeleteLeftClicked", "ItemDeleteLeftClickedCommand",
            typeof(SiCStackArchiveJobModel));

        private static readonly RoutedUICommand onSortingCommand = new RoutedUICommand("onSorting", "OnSortingCommand",
            typeof(SiCStackArchiveJobModel));

        private static readonly RoutedUICommand deselectionCommand = new RoutedUICommand("stackJob", "DeselectionCommand",
            typeof(SiCStackArchiveJobModel));

        private static readonly RoutedUICommand itemRestoreClickedCommand = new RoutedUICommand("itemRestoreClicked", "ItemRestoreClickedCommand",
            typeof(SiCStackArchiveJobModel));
        public static RoutedUICommand ItemLeftClickedCommand { get { return itemLeftClickedCommand; } }
        public static RoutedUICommand SelectionChangedCommand { get { return selectionChangedCommand; } }
        public static RoutedUICommand ItemDeleteLeftClickedCommand { get { return itemDeleteLeftClickedCommand; } }
        public static RoutedUICommand OnSortingCommand { get { return onSortingCommand; } }
        public static RoutedUICommand DeselectionCommand { get { return deselectionCommand; } }
        public static RoutedUICommand ItemRestoreClickedCommand { get { return itemRestoreClickedCommand; } }

        private void CanDoItemLeftClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void CanDoSelectionChanged(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void CanDoItemDeleteLeftClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void CanDoOnSortingCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// CanExecute keeps its default of false when SelectedView is empty, so deselection is
        /// disabled while nothing is selected.
        /// </summary>
        private void CanDeselection(object sender, CanExecuteRoutedEventArgs e)
        {
            if (SelectedView.Count > 0)
            {
                e.CanExecute = true;
            }
        }
        private void CanDoItemRestoreClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Order matters: SelectedView must be rebuilt before it is sent, and UpdateThumbnails
        /// reads the new SelectedView.
        /// </summary>
        private void DoSelectionChanged(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender);
            SendSelectedElements(SiESelectionClickType.SELC_MOUSE_LEFT);
            UpdateThumbnails();
        }
        /// <summary>
        /// Replaces SelectedView with one new info per selected SiCStackJobInfoViewModel row; rows
        /// of other types are skipped. If the sender is not a DataGrid, SelectedView keeps its old
        /// content.
        /// </summary>
        private void SetSelectionView(object sender, bool deleteItem = false)
        {
            DataGrid dataGrid = sender as DataGrid;
            IList lstItems = dataGrid?.SelectedItems;
            if (lstItems != null)
            {
                SelectedView.Clear();
                foreach (SiCStackJobInfoViewModel infoViewModel in lstItems.OfType<SiCStackJobInfoViewModel>())
                {
                    var data = new SiSStackJobInfo
                    {
                        m_sStackJobID = infoViewModel.StackJobID,
                        isSelected = true
                    };
                    // Delete and restore mark every entry with MA_DELETEITEMS.
                    if (deleteItem)
                    {
                        data.eMsgAction = SiEMessageAction.MA_DELETEITEMS;
                    }

                    // Disabled jobs are dropped from a normal selection but kept for delete or
                    // restore. Example: two selected rows, one disabled, give one entry on a click
                    // and two on a delete.
                    if (infoViewModel.IsEnabled || deleteItem)
                    {
                        SelectedView.Add(data);
                    }
                }
            }
        }
        /// <summary>
        /// Always sends a list, empty when nothing is selected, tagged with this list's
        /// GuiElementKey.
        /// </summary>
        private void SendSelectedElements(SiESelectionClickType clickType)
        {
            var data = new SiSMessageWFASelectionListData { selectionClickType = clickType, selectionListKey = GuiElementKey };
            if (SelectedView.Count > 0)
            {
                // The message refers to the same list instance as SelectedView.
                data.aStackJobInfo = SelectedView;
            }
            else
            {
                data.aStackJobInfo = new List<SiSStackJobInfo>();
            }
            SiCSelectionListManager.Instance.Send(data);
        }

        #region Sets Item in SelectedView (List)

        /// <summary>
        /// If the clicked row is already in SelectedView, the current selection is sent unchanged,
        /// so delete acts on all selected rows. Otherwise the selection becomes that single row. A
        /// null itemModel sends nothing.
        /// </summary>
        private void SetSelectedChange(SiCStackJobInfoViewModel itemModel, SiESelectionClickType clickType, bool deleteItem = false)
        {
            var isItemInView = false;
            if (itemModel != null)
            {
                foreach (var jobInfo in SelectedView)
                {
                    if (string.Equals(itemModel.StackJobID, jobInfo.m_sStackJobID))
                    {
                        isItemInView = true;
                        break;
                    }
                }

                if (isItemInView)
                {
                    SendSelectedElements(clickType);
                    return;
                }

                SelectedView.Clear();
                var data = new SiSStackJobInfo
                {
                    m_sStackJobID = itemModel.StackJobID,
                    isSelected = true
                };
                if (deleteItem)
                {
                    data.eMsgAction = SiEMessageAction.MA_DELETEITEMS;
                }
                // Same rule as in SetSelectionView: a disabled job is added only for delete or
                // restore, otherwise an empty selection is sent.
                if (itemModel.IsEnabled || deleteItem)
                {
                    SelectedView.Add(data);
                }
                SendSelectedElements(clickType);
            }
        }

        #endregion //Sets Item in SelectedView (List)

        /// <summary>
        /// Clears the grid's selected rows and SelectedView, then sends the empty selection. If the
        /// sender is not a DataGrid, nothing is cleared but the current SelectedView is still sent.
        /// </summary>
        private void DoDeselection(object sender, ExecutedRoutedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            IList lstItems = dataGrid?.SelectedItems;
            if (lstItems != null)
            {
                lstItems.Clear();
                SelectedView.Clear();
            }
            SendSelectedElements(SiESelectionClickType.SELC_MOUSE_LEFT);
        }
        /// <summary>
        /// Same as DoSelectionChanged but without refreshing the thumbnails.
        /// </summary>
        private void DoItemLeftClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender);
            SendSelectedElements(SiESelectionClickType.SELC_MOUSE_LEFT);
        }
        /// <summary>
        /// Maps job status to a context-menu click type: initial and enabled open the normal menu,
        /// active opens it disabled; every other status gives SELC_UNDEFINED.
        /// </summary>
        private SiESelectionClickType GetStateFromContext(SiCStackJobInfoViewModel data)
        {
            var stackJobStatus = data.StackJobStatus;
            var clickType = SiESelectionClickType.SELC_UNDEFINED;

            switch (stackJobStatus)
            {
                case SiEJobStatus.JOB_BS_INITIAL: clickType = SiESelectionClickType.SELC_CONTEXT_MENU_OPEN; break;
                case SiEJobStatus.JOB_BS_ENABLED: clickType = SiESelectionClickType.SELC_CONTEXT_MENU_OPEN; break;
                case SiEJobStatus.JOB_BS_ACTIVE: clickType = SiESelectionClickType.SELC_CONTEXT_MENU_OPEN_DISABLE; break;
                case SiEJobStatus.JOB_BS_ACCEPTED: break;
                case SiEJobStatus.JOB_BS_COMPLETED: break;
                case SiEJobStatus.JOB_BS_CANCELED: break;
            }

            return clickType;
        }
        /// <summary>
        /// First fills SelectedView from the grid's selection, marked for deletion.
        /// SetSelectedChange then sends it all with SELC_BUTTON_DELETE if the clicked row (the
        /// command parameter) is among it, else only that row.
        /// </summary>
        private void DoItemDeleteLeftClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender, true);
            SetSelectedChange(e.Parameter as SiCStackJobInfoViewModel, SiESelectionClickType.SELC_BUTTON_DELETE, true);
        }
        /// <summary>
        /// Same path as delete, with MA_DELETEITEMS on each entry as well; only the click type
        /// SELC_BUTTON_RESTORE differs.
        /// </summary>
        private void DoItemRestoreClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender, true);
            SetSelectedChange(e.Parameter as SiCStackJobInfoViewModel, SiESelectionClickType.SELC_BUTTON_RESTORE, true);
        }
        private void DoOnSortingCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DataGrid dataGrid = (DataGrid)sender;
            if (dataGrid != null)
            {
                // Queued on the dispatcher so the selection is read after the current sorting work
                // has finished.
                dataGrid.Dispatcher.BeginInvoke(new Action(() =>
                {
                    SetSelectionView(sender);
                    SendSelectedElements(SiESelectionClickType.SELC_MOUSE_LEFT);
                    UpdateThumbnails();
                }), null);
            }
        }
        #endregion //Commands

        #region *** Singleton ***

        /// <summary>
        /// Default sort shows the newest ExportDate first. The queue handler is attached before
        /// RegisterMessages so that arriving messages are processed.
        /// </summary>
        private SiCStackArchiveJobModel()
        {
            ItemsView.SortDescriptions.Add(new SortDescription("ExportDate", ListSortDirection.Descending));
            _selectedView = new List<SiSStackJobInfo>();
            _previewThumbnailList = new List<JobThumbnail>();
            _selectedThumbnail = new List<JobThumbnail>();
            _messageQueuePatientSearch = new SiCCommandQueue<SiSMessageGUIMenuData>();
            _messageQueuePatientSearch.ProcessCommand += messageQueuePatientSearch_ProcessCommand;

            RegisterMessages();
        }
        /// <summary>
        /// The instance must exist before the bindings below, since each binding takes its handlers
        /// from Instance.
        /// </summary>
        static SiCStackArchiveJobModel()
        {
            _instance = new SiCStackArchiveJobModel();
            // Register the handler for DataGrid queries to perform default item left clicked command
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                new CommandBinding(ItemLeftClickedCommand,
                    Instance.DoItemLeftClickedCommand, Instance.CanDoItemLeftClickedCommand));

            CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                new CommandBinding(SelectionChangedCommand,
                    Instance.DoSelectionChanged, Instance.CanDoSelectionChanged));

            CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                new CommandBinding(ItemDeleteLeftClickedCommand,
                    Instance.DoItemDeleteLeftClickedCommand, Instance.CanDoItemDeleteLeftClickedCommand));

            CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                new CommandBinding(OnSortingCommand,
                    Instance.DoOnSortingCommand, Instance.CanDoOnSortingCommand));

            CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                new CommandBinding(DeselectionCommand,
                    Instance.DoDeselection, Instance.CanDeselection));

            CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                new CommandBinding(ItemRestoreClickedCommand,
                    Instance.DoItemRestoreClickedCommand, Instance.CanDoItemRestoreClickedCommand));
        }
        private static readonly SiCStackArchiveJobModel _instance;
        public static SiCStackArchiveJobModel Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion //*** Singleton ***

        /// <summary>
        /// Builds a new row view model and fills it from info through Update.
        /// </summary>
        protected override SiCStackJobInfoViewModel CreateItemModel(SiSStackJobInfo info)
        {
            var item = new SiCStackJobInfoViewModel();
            item.Update(info, true);
            return item;
        }
        /// <summary>
        /// Linear search of ItemsCollection by stack job ID; returns null when no row matches.
        /// </summary>
        protected override SiCStackJobInfoViewModel GetItemModel(SiSStackJobInfo info)
        {
            foreach (var item in ItemsCollection)
            {
                if (info.m_sStackJobID.Equals(item.StackJobID))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// A JLMM_JOBLIST info carries only the mill device type: it sets the column visibility and
        /// is not added as a row.
        /// </summary>
        public override void AddItem(SiSListItemInfoBase info)
        {
            if (info is SiSStackJobInfo infoBase && infoBase.m_eMessageMode == SiEJobListMessageMode.JLMM_JOBLIST)
            {
                SetOptimizedHeightColumnVisibiliyByDevice(infoBase.m_eMillDeviceType);
                return;
            }

            base.AddItem(info);
        }
        /// <summary>
        /// Job-list infos only adjust the column, and the last one wins. All other infos go to the
        /// base in one call. Each element is cast to SiSStackJobInfo, so an element of another type
        /// throws.
        /// </summary>
        public override void AddRange(IList list)
        {
            var preMappedList = new List<SiSStackJobInfo>();

            foreach (SiSStackJobInfo info in list)
            {
                if (info.m_eMessageMode == SiEJobListMessageMode.JLMM_JOBLIST)
                {
                    SetOptimizedHeightColumnVisibiliyByDevice(info.m_eMillDeviceType);
                }
                else
                {
                    preMappedList.Add(info);
                }
            }
            base.AddRange(preMappedList);
        }
        /// <summary>
        /// Job-list infos report success without changing any row.
        /// </summary>
        public override bool UpdateItem(SiSListItemInfoBase info)
        {
            if (info is SiSStackJobInfo infoBase && infoBase.m_eMessageMode == SiEJobListMessageMode.JLMM_JOBLIST)
            {
                SetOptimizedHeightColumnVisibiliyByDevice(infoBase.m_eMillDeviceType);
                return true;
            }
            return base.UpdateItem(info);
        }
        /// <summary>
        /// Selection and the view's current item are reset after every removal, even when the base
        /// returns false.
        /// </summary>
        public override bool RemoveItem(SiSListItemInfoBase info)
        {
            bool res = base.RemoveItem(info);
            SelectedView.Clear();
            ItemsView.MoveCurrentTo(null);
            return res;
        }
        /// <summary>
        /// The thumbnail lists are cleared in place, so no change notification is raised for them.
        /// </summary>
        public override void ClearItems()
        {
            base.ClearItems();
            PreviewThumbnailList.Clear();
            SelectedThumbnail.Clear();
            SelectedView.Clear();
        }
        /// <summary>
        /// Flags a re-sort when the changed property is a SortDescription's property. With no
        /// descriptions, it checks the custom comparer's SortMemberPath instead. A MaterialCompany
        /// sort also reacts to MaterialName, e.g. renaming a material while sorted by
        /// MaterialCompany sets the flag.
        /// </summary>
        protected override void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnItemPropertyChanged(sender, e);

            if (ItemsView.SortDescriptions.Count > 0)
            {
                foreach (var description in ItemsView.SortDescriptions)
                {
                    if (description.PropertyName == e.PropertyName)
                    {
                        _sortedPropertyChanged = true;
                    }
                }
            }
            else if (ItemsView.CustomSort is FenraNo.SiICustomColumnComparer ccc)
            {
                if (ccc.SortMemberPath.Equals(e.PropertyName))
                {
                    _sortedPropertyChanged = true;
                }
                else if (ccc.SortMemberPath.Equals("MaterialCompany") && (e.PropertyName.Equals("MaterialCompany") || e.PropertyName.Equals("MaterialName")))
                {
                    _sortedPropertyChanged = true;
                }
            }
        }

        /// <summary>
        /// Only DEV_F shows the OptimizedHeight column; any other device hides it.
        /// </summary>
        private void SetOptimizedHeightColumnVisibiliyByDevice(SiEDeviceType eDevice)
        {
            if (eDevice == SiEDeviceType.DEV_F)
            {
                SetCurrentValue(OptimizedHeightColumnVisibilityProperty, Visibility.Visible);
            }
            else
            {
                SetCurrentValue(OptimizedHeightColumnVisibilityProperty, Visibility.Collapsed);
            }
        }
        /// <summary>
        /// For each selected job, in selection order, takes the first preview with the same ID and
        /// builds a brush from its thumbnail GUID. Selected jobs without a preview get no
        /// thumbnail.
        /// </summary>
        private void UpdateThumbnails()
        {
            var list = new List<JobThumbnail>();

            foreach (var itemType in SelectedView)
            {
                foreach (var thumbnail in PreviewThumbnailList)
                {
                    if (string.Equals(thumbnail.StackJobId, itemType.m_sStackJobID))
                    {
                        var thumb = new JobThumbnail
                        {
                            StackJobId = thumbnail.StackJobId,
                            PreviewThumbnail = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(thumbnail.ThumbnailID)
                        };

                        list.Add(thumb);
                        break;
                    }
                }
            }

            SelectedThumbnail = list;
        }

        /// <summary>
        /// Adds a preview for each row whose restoration thumbnail GUID is neither empty nor an
        /// ignore marker. An existing entry is replaced only when its GUID changed. Entries of
        /// removed jobs stay until ClearItems.
        /// </summary>
        private void UpdateContent()
        {
            var currentStackJobID = string.Empty;

            // Captures currentStackJobID by closure, so FindIndex matches the ID assigned in the
            // loop just before the call.
            Predicate<JobThumbnail> predFindCurrentThumbnail = (currentThumbnail) =>
            {
                var success = !string.IsNullOrWhiteSpace(currentStackJobID)
                && currentStackJobID == currentThumbnail.StackJobId;
                return success;
            };

            foreach (var itemModel in ItemsCollection)
            {
                if(string.IsNullOrEmpty(itemModel.GUIDRestorationThumbnail) || SiSStringTemplates.IsIgnore(itemModel.GUIDRestorationThumbnail))
                {
                    continue;
                }

                var thumb = new JobThumbnail();
                currentStackJobID = thumb.StackJobId = itemModel.StackJobID;
                thumb.ThumbnailID = itemModel.GUIDRestorationThumbnail;

                var currentIndex = PreviewThumbnailList.FindIndex(predFindCurrentThumbnail);
                if (currentIndex == -1)
                {
                    PreviewThumbnailList.Add(thumb);
                }
                else if (PreviewThumbnailList[currentIndex].ThumbnailID != thumb.ThumbnailID)
                {
                    PreviewThumbnailList[currentIndex] = thumb;
                }
            }
        }

        /// <summary>
        /// Subscribes to level-2 step menu messages; the handler only enqueues them, and processing
        /// happens in messageQueuePatientSearch_ProcessCommand.
        /// </summary>
        private void RegisterMessages()
        {
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(VelleVan.SiCAPIMessageGUIStepMenuLevel2)).Register(
                (VelleVan.SiCAPIMessageHandler<SiSMessageGUIMenuData>.MsgDelegate)SiCStackOrderModel_MessageArrived);
        }

        private void SiCStackOrderModel_MessageArrived(SiSMessageGUIMenuData data)
        {
            _messageQueuePatientSearch.Enqueue(data);
        }

        /// <summary>
        /// Messages are ignored unless EnableMessageQueuePatientSearch is configured; null event
        /// args throw.
        /// </summary>
        private void messageQueuePatientSearch_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIMenuData> e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            if (SiCConfigurationManager.Instance.Configuration.StackDataConfiguration.EnableMessageQueuePatientSearch)
            {
                var message = e.Data; if (message == null)
                {
                    return;
                }

                if (message.items != null)
                {
                    foreach (var menuItem in message.items)
                    {
                        // Only patient-archive search items count: create or update turns Search
                        // on and, when sData is not an ignore marker, sets the text and remembers
                        // the menu key; delete clears both.
                        if (menuItem.eMenuItemFunction.Equals(SiEMenuItemFunction.MIF_SEARCH_PATIENT_ARCHIVE))
                        {
                            if (menuItem.eMsgAction.Equals(SiEMessageAction.MA_CREATE_NEW) || menuItem.eMsgAction.Equals(SiEMessageAction.MA_UPDATE))
                            {
                                SetCurrentValue(searchProperty, true);
                                if (menuItem.sData != null && !SiSStringTemplates.IsIgnore(menuItem.sData))
                                {
                                    SetCurrentValue(searchTextProperty, menuItem.sData);
                                    _searchPatientStepMenuKey = e.Data.menuKey;
                                }
                            }
                            else if (menuItem.eMsgAction.Equals(SiEMessageAction.MA_DELETEITEMS))
                            {
                                SetCurrentValue(searchProperty, false);
                                SetCurrentValue(searchTextProperty, string.Empty);
                            }
                        }
                    }
                }

                // Deleting the whole menu that supplied the search text also clears the search.
                if (e.Data.eMsgAction.Equals(SiEMessageAction.MA_DELETEITEMS) && e.Data.menuKey.Equals(_searchPatientStepMenuKey))
                {
                    SetCurrentValue(searchTextProperty, string.Empty);
                    SetCurrentValue(searchProperty, false);
                    _searchPatientStepMenuKey = null;
                }
            }
        }

        /// <summary>
        /// Nothing needs preparing at the start of a batch.
        /// </summary>
        public void ListUpdateStarted()
        {
        }

        /// <summary>
        /// UpdateContent runs first so UpdateThumbnails sees new previews; the view refreshes once
        /// only if a sorted property changed.
        /// </summary>
        public void ListUpdateCompleted()
        {
            UpdateContent();
            UpdateThumbnails();
            if (_sortedPropertyChanged)
            {
                _sortedPropertyChanged = false;
                ItemsView.Refresh();
            }
        }
    }
}
