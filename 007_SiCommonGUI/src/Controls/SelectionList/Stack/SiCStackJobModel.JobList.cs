/*
 * Drives a selectable list of stack jobs shown in a DataGrid and reports the user's selection to
 * the selection list manager. Routed click, sort and deselection commands rebuild SelectedView
 * from the grid's selected rows. They then send it as a selection message tagged with a click
 * type. Incoming job messages either become rows through the base list or, in NoData mode, only
 * switch the OptimizedHeight column for the reported device. After each list update,
 * ListUpdateCompleted fills the preview thumbnail list from the rows, derives thumbnails for the
 * selected jobs and refreshes the sorted view once if a sorted property changed. A queued menu
 * message handler switches the Search and search text properties for patient search.
 */
using VelleVan.Consts;
using FenraNo;
using FenraNo.Base;
using FenraNo.CustomControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public partial class SiCStackJobModel : SiCExtendedSelectionListViewModel<SiCStackJobInfoViewModel, SiSStackJobInfo>, SiIMonolithicList
    {
        /// <summary>
        /// Set by OnItemPropertyChanged when a property the view sorts on changes, and cleared by
        /// ListUpdateCompleted after one ItemsView.Refresh, so a whole batch of changes costs a
        /// single re-sort.
        /// </summary>
        private bool _sortedPropertyChanged;

        /// <summary>
        /// Queue that takes menu messages off the thread that delivers them;
        /// messageQueuePatientSearch_ProcessCommand handles each queued item.
        /// </summary>
        private SiCCommandQueue<SiSMessageGUIMenuData> messageQueuePatientSearch = null;
        /// <summary>
        /// Menu key of the last message that set a patient search text; a Delete message for the
        /// whole step with the same key clears the search.
        /// </summary>
        private SiCMenuKey _searchPatientStepMenuKey;

        /// <summary>
        /// Registered without metadata, so Search starts as false; the patient search handler
        /// switches it with SetCurrentValue.
        /// </summary>
        public static readonly DependencyProperty searchProperty = DependencyProperty.Register
              ("Search", typeof(bool), typeof(SiCStackJobModel));
        public bool Search { get => (bool)GetValue(searchProperty); set => SetValue(searchProperty, value); }

        /// <summary>
        /// One entry per row that has a usable restoration thumbnail GUID, matched by stack job ID;
        /// UpdateContent adds or replaces entries and ClearItems empties it.
        /// </summary>
        private List<JobThumbnail> previewThumbnailList = new List<JobThumbnail>();
        public List<JobThumbnail> PreviewThumbnailList
        {
            get => previewThumbnailList;
            set
            {
                previewThumbnailList = value;
                OnPropertyChanged("PreviewThumbnailList");
            }
        }

        /// <summary>
        /// Thumbnails of the jobs in SelectedView, rebuilt by UpdateThumbnails as a whole new list
        /// so that the setter raises PropertyChanged.
        /// </summary>
        private List<JobThumbnail> selectedThumbnail = new List<JobThumbnail>();
        public List<JobThumbnail> SelectedThumbnail
        {
            get => selectedThumbnail;
            set
            {
                selectedThumbnail = value;
                OnPropertyChanged("SelectedThumbnail");
            }
        }

        /// <summary>
        /// Stack job infos of the current selection, as sent to the selection list manager; most
        /// code clears and refills this list in place rather than going through the setter.
        /// </summary>
        private List<SiSStackJobInfo> selectedView = new List<SiSStackJobInfo>();
        private List<SiSStackJobInfo> SelectedView
        {
            get => selectedView;
            set
            {
                selectedView = value;
                OnPropertyChanged("SelectedView");
            }
        }
        #region OptimizedHeight CheckBox Columns

        /// <summary>
        /// DependencyProperty für die Sichtbarkeit der Spalte OptimizedHeight
        /// </summary>
        public static readonly DependencyProperty OptimizedHeightColumnVisibilityProperty = DependencyProperty.Register
            ("OptimizedHeightColumnVisibility", typeof(Visibility), typeof(SiCStackJobModel),
                new FrameworkPropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Das Property gibt die Sichtbarkeit der Column OptimizedHeight vor.
        /// Dieses wird wiederum von der Datenquele bzw. dem Datenbroker gesteuert.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Dieses Property gib die Sichtbarkeit der Column OptimizedHeight vor. " +
                     "Diese wird abhaengig von der aktuell gewaehlten Maschine angezeigt oder ausgeblendet.")]
        public Visibility OptimizedHeightColumnVisibility
        {
            get => (Visibility)GetValue(OptimizedHeightColumnVisibilityProperty);
            set => SetValue(OptimizedHeightColumnVisibilityProperty, value);
        }

        #endregion OptimizedHeight CheckBox Columns
        #region Commands

        /// <summary>
        /// The click and sort commands can always run; only deselection depends on state.
        /// </summary>
        private void CanDoItemLeftClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanDoItemLeftDoubleClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanDoItemRightClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void CanDoOnSortingCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Deselection is enabled only while something is selected; otherwise CanExecute keeps its
        /// default of false.
        /// </summary>
        private void CanDeselection(object sender, CanExecuteRoutedEventArgs e)
        {
            if (SelectedView.Count > 0)
                e.CanExecute = true;
        }

        /// <summary>
        /// Rebuilds SelectedView from the grid's selected rows, leaving it untouched when the
        /// sender is not a DataGrid or SelectedItems is null. With deleteItem set, each entry is
        /// marked for deletion and disabled rows are included too; without it, only enabled rows
        /// are kept. Example: rows A (enabled) and B (disabled) selected give [A] normally and [A,
        /// B] with deleteItem.
        /// </summary>
        private void SetSelectionView(object sender, bool deleteItem = false)
        {
            if (!(sender is DataGrid source))
                return;

            IList selectedItems = source.SelectedItems;
            if (selectedItems != null)
            {
                SelectedView.Clear();
                foreach (var item in selectedItems)
                {
                    if (item is SiCStackJobInfoViewModel dataContext)
                    {
                        SiSStackJobInfo info = new SiSStackJobInfo();
                        info.m_sStackJobID = dataContext.StackJobID;
                        info.m_sStackJobPath = dataContext.StackJobPath;
                        info.isSelected = true;

                        if (deleteItem == true)
                        {
                            info.eMsgAction = SiEMessageAction.Delete;
                        }
                        // Because == binds tighter than |, this reads IsEnabled | (deleteItem ==
                        // true), so a row is kept when it is enabled or when it is being deleted.
                        if (dataContext.IsEnabled | deleteItem == true)
                        {
                            SelectedView.Add(info);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Builds a selection message for the StackJob target with the given click type and hands
        /// it to the selection list manager; an empty selection is sent as a new empty list rather
        /// than left unset.
        /// </summary>
        private void SendSelectedElements(SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.selectionClickType = clickType;
            // Bezeichner der anderern Liste
            data.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.StackJob);
            if (SelectedView.Count > 0)
            {
                data.aStackJobInfo = SelectedView;
            }
            else
            {
                data.aStackJobInfo = new List<SiSStackJobInfo>();
            }
            (SiCSelectionListManager.Instance).Send(data);
        }

        /// <summary>
        /// Sends the current selection unchanged when itemModel is already in SelectedView, so a
        /// click inside a multi-row selection keeps that selection. Otherwise the selection is
        /// replaced by itemModel alone, which is kept only if it is enabled or being deleted, and
        /// the result is sent anyway. A click on a disabled row therefore sends an empty list. A
        /// null itemModel sends nothing.
        /// </summary>
        private void SetSelectedChange(SiCStackJobInfoViewModel itemModel, SiESelectionClickType clickType, bool deleteItem = false)
        {
            bool isSelected = false;
            if (itemModel != null)
            {
                foreach (var item in SelectedView)
                {
                    if (string.Equals(itemModel.StackJobID, item.m_sStackJobID))
                    {
                        isSelected = true;
                        break;
                    }
                }

                if (isSelected == true)
                {
                    SendSelectedElements(clickType);
                }
                else
                {
                    SelectedView.Clear();
                    SiSStackJobInfo info = new SiSStackJobInfo();
                    info.m_sStackJobID = itemModel.StackJobID;
                    info.m_sStackJobPath = itemModel.StackJobPath;
                    info.isSelected = true;

                    if (deleteItem == true)
                    {
                        info.eMsgAction = SiEMessageAction.Delete;
                    }
                    if (itemModel.IsEnabled | deleteItem == true)
                    {
                        SelectedView.Add(info);
                    }
                    SendSelectedElements(clickType);
                }

            }
        }

        /// <summary>
        /// Clears both the grid's selection and SelectedView, then announces the empty selection as
        /// a Single click; a sender that is not a DataGrid returns before anything is sent.
        /// </summary>
        private void DoDeselection(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(sender is DataGrid dataGrid))
                return;

            IList selectedItems = dataGrid.SelectedItems;
            if (selectedItems != null)
            {
                selectedItems.Clear();
                SelectedView.Clear();
             }

            SendSelectedElements(SiESelectionClickType.Single);
        }

        /// <summary>
        /// A left click sends whatever rows the grid currently has selected as a Single click.
        /// </summary>
        private void DoItemLeftClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender);
            SendSelectedElements(SiESelectionClickType.Single);
        }

        /// <summary>
        /// Refreshes SelectedView from the grid first, then keeps or narrows it through
        /// SetSelectedChange. A double click on a check box takes the item from the command
        /// parameter and the click type from the job status of the check box's row. A double click
        /// on a row sends that row as Multi.
        /// </summary>
        private void DoItemLeftDoubleClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender);

            if (e.OriginalSource is SiCCheckBox)
            {
                var dataContext = ((FrameworkElement)e.OriginalSource).DataContext as SiCStackJobInfoViewModel;
                if (dataContext != null)
                {
                    SetSelectedChange(e.Parameter as SiCStackJobInfoViewModel, GetStateFromContext(dataContext));
                }
            }
            else if (e.OriginalSource is DataGridRow)
            {
                DataGridRow source = e.OriginalSource as DataGridRow;
                if (source != null)
                {
                    SetSelectedChange(source.Item as SiCStackJobInfoViewModel, SiESelectionClickType.Multi);
                }
            }
        }

        /// <summary>
        /// Maps job status to click type: Restored and Backup give Multi, Restoring gives
        /// Rightclick, and every other status, listed or not, leaves None.
        /// </summary>
        private SiESelectionClickType GetStateFromContext(SiCStackJobInfoViewModel data)
        {
            // die CheckBox in der Gruppe lässt sich nur auslösen nicht jedoch deaktivieren
            SiEJobStatus eJobStatus = data.StackJobStatus;
            SiESelectionClickType result = SiESelectionClickType.None;

            switch (eJobStatus)
            {
                case SiEJobStatus.Restored:
                    result = SiESelectionClickType.Multi;
                    break;
                case SiEJobStatus.Backup:
                    result = SiESelectionClickType.Multi;
                    break;
                case SiEJobStatus.Restoring:
                    result = SiESelectionClickType.Rightclick;
                    break;
                case SiEJobStatus.InPreparation:
                    break;
                case SiEJobStatus.ExportPrompt:
                    break;
                case SiEJobStatus.Exported:
                    break;
            }
            return result;
        }

        /// <summary>
        /// A right click updates SelectedView from the grid, then sends the clicked row as
        /// Rightclick, keeping a wider selection if the row is part of it.
        /// </summary>
        private void DoItemRightClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender);
            DataGridRow dataGridRow = e.OriginalSource as DataGridRow;
            if (dataGridRow != null)
            {
                SetSelectedChange(dataGridRow.Item as SiCStackJobInfoViewModel, SiESelectionClickType.Rightclick);
            }
        }

        #region private methodes
        /// <summary>
        /// The explicit cast throws for a sender that is not a DataGrid. The work is queued on the
        /// grid's dispatcher so it runs after the current command handling returns. It then rereads
        /// the selection, resends it and rebuilds the selected thumbnails.
        /// </summary>
        private void DoOnSortingCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DataGrid dataGrid = (DataGrid)sender;
            if (dataGrid != null)
            {
                dataGrid.Dispatcher.BeginInvoke(() =>
                    {
                        SetSelectionView(sender);
                        SendSelectedElements(SiESelectionClickType.Single);
                        UpdateThumbnails();
                    });
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Static routed commands owned by this type, one for each grid gesture that the handlers
        /// above process.
        /// </summary>
        public static RoutedUICommand ItemLeftClickedCommand => itemLeftClickedCommand;
        private static readonly RoutedUICommand itemLeftClickedCommand = new RoutedUICommand(
            "ItemLeftClicked", "ItemLeftClickedCommand", typeof(SiCStackJobModel));

        public static RoutedUICommand ItemLeftDoubleClickedCommand => itemLeftDoubleClickedCommand;
        private static readonly RoutedUICommand itemLeftDoubleClickedCommand = new RoutedUICommand(
            "ItemLeftDoubleClicked", "ItemLeftDoubleClickedCommand", typeof(SiCStackJobModel));

        public static RoutedUICommand ItemRightClickedCommand => itemRightClickedCommand;
        private static readonly RoutedUICommand itemRightClickedCommand = new RoutedUICommand(
            "ItemRightClicked", "ItemRightClickedCommand", typeof(SiCStackJobModel));

        public static RoutedUICommand OnSortingCommand => onSortingCommand;
        private static readonly RoutedUICommand onSortingCommand = new RoutedUICommand(
            "onSorting", "OnSortingCommand", typeof(SiCStackJobModel));

        public static RoutedUICommand DeselectionCommand => deselectionCommand;
        private static readonly RoutedUICommand deselectionCommand = new RoutedUICommand(
            "stackJob", "DeselectionCommand", typeof(SiCStackJobModel));
        #endregion Properties

        #endregion Commands

        #region Singleton
        #endregion

        #region Handling of message data

        /// <summary>
        /// Wraps an incoming info in a new row view model, filled through Update with its second
        /// argument set to true.
        /// </summary>
        protected override SiCStackJobInfoViewModel CreateItemModel(SiSStackJobInfo info)
        {
            SiCStackJobInfoViewModel result = new SiCStackJobInfoViewModel();
            result.Update(info, true);
            return result;
        }

        /// <summary>
        /// Finds the row whose StackJobID equals the info's ID by linear search, returning null
        /// when no row matches.
        /// </summary>
        protected override SiCStackJobInfoViewModel GetItemModel(SiSStackJobInfo info)
        {
            foreach (SiCStackJobInfoViewModel itemModel in ItemsCollection)
            {
                // Identifikator
                if (info.m_sStackJobID.Equals(itemModel.StackJobID))
                {
                    return itemModel;
                }
            }
            return null;
        }

        /// <summary>
        /// NoData messages carry only the device type: they set the OptimizedHeight column
        /// visibility and never become rows.
        /// </summary>
        public override void AddItem(SiSListItemInfoBase info)
        {
            if (info is SiSStackJobInfo stackInfo &&
                stackInfo.m_eMessageMode == SiEJobListMessageMode.NoData)
            {
                SetOptimizedHeightColumnVisibiliyByDevice(stackInfo.m_eMillDeviceType);
            }
            else
                base.AddItem(info);
        }

        /// <summary>
        /// The foreach casts every element to SiSStackJobInfo. NoData entries are filtered out and
        /// only switch the column visibility, so with several of them the last one's device type
        /// wins. The rest go to the base class in a single AddRange.
        /// </summary>
        public override void AddRange(IList list)
        {
            List<SiSStackJobInfo> validItems = new List<SiSStackJobInfo>();
            foreach (SiSStackJobInfo info in list)
            {
                if (info.m_eMessageMode != SiEJobListMessageMode.NoData)
                {
                    validItems.Add(info);
                }
                else
                {
                    SetOptimizedHeightColumnVisibiliyByDevice(info.m_eMillDeviceType);
                }
            }

            base.AddRange(validItems);
        }

        /// <summary>
        /// A NoData message reports success without touching any row.
        /// </summary>
        public override bool UpdateItem(SiSListItemInfoBase info)
        {
            if (info is SiSStackJobInfo stackInfo &&
                stackInfo.m_eMessageMode == SiEJobListMessageMode.NoData)
            {
                SetOptimizedHeightColumnVisibiliyByDevice(stackInfo.m_eMillDeviceType);
                return true;
            }
            return base.UpdateItem(info);
        }

        /// <summary>
        /// Whichever item is removed, the selection and the view's current item are reset, so a
        /// removed row cannot stay selected.
        /// </summary>
        public override bool RemoveItem(SiSListItemInfoBase info)
        {
            // Is the removed item the one that has been checked, then we need to uncheck it!
            bool result = base.RemoveItem(info);
            SelectedView.Clear();
            ItemsView.MoveCurrentTo(null);
            return result;
        }

        /// <summary>
        /// The thumbnail and selection lists are emptied in place, so no PropertyChanged is raised
        /// for them here.
        /// </summary>
        public override void ClearItems()
        {
            base.ClearItems();
            PreviewThumbnailList.Clear();
            SelectedThumbnail.Clear();
            SelectedView.Clear();
        }

        /// <summary>
        /// Marks the view for a re-sort when the changed property is one the view is sorted by.
        /// With SortDescriptions any matching property name counts. With a custom column comparer,
        /// its SortMemberPath counts, and a MaterialCompany sort also reacts to MaterialName.
        /// Example: sorted by MaterialCompany, a row's MaterialName changes, the flag is set and
        /// the next ListUpdateCompleted refreshes ItemsView.
        /// </summary>
        protected override void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnItemPropertyChanged(sender, e);

            if (ItemsView.SortDescriptions.Count > 0)
            {
                foreach (SortDescription ignored in ItemsView.SortDescriptions)
                {
                    // refresh on changes for displayed properties
                    if (ignored.PropertyName == e.PropertyName)
                    {
                        _sortedPropertyChanged = true;
                    }
                }
            }
            else if (ItemsView.CustomSort is SiICustomColumnComparer sortedProvider)
            {
                if (sortedProvider.SortMemberPath.Equals(e.PropertyName))
                {
                    _sortedPropertyChanged = true;
                    return;
                }

                if (sortedProvider.SortMemberPath.Equals("MaterialCompany"))
                {
                    if (e.PropertyName.Equals("MaterialCompany") || e.PropertyName.Equals("MaterialName"))
                    {
                        _sortedPropertyChanged = true;
                    }
                }
            }
        }
        #endregion

        #region OptimizedHeight CheckBox Columns

        /// <summary>
        /// Only the HIQProductionUnit device shows the column; SetCurrentValue changes the value
        /// without replacing a binding on the property.
        /// </summary>
        private void SetOptimizedHeightColumnVisibiliyByDevice(SiEDeviceType eDevice)
        {
            if (eDevice == SiEDeviceType.HIQProductionUnit)
            {
                SetCurrentValue(OptimizedHeightColumnVisibilityProperty, Visibility.Visible);
            }
            else
            {
                SetCurrentValue(OptimizedHeightColumnVisibilityProperty, Visibility.Collapsed);
            }
        }

        #endregion OptimizedHeight CheckBox Columns

        #region thumbnails

        /// <summary>
        /// Goes through the selected jobs in selection order. For each, it takes the first preview
        /// entry with the same ID and creates a fresh thumbnail with a brush made from that entry's
        /// GUID. Selected jobs without a preview entry are skipped. The result replaces
        /// SelectedThumbnail as a whole list.
        /// </summary>
        private void UpdateThumbnails()
        {
            var list = new List<JobThumbnail>();
            foreach (var item in SelectedView)
                foreach (JobThumbnail thumbnail in PreviewThumbnailList)
                    if (string.Equals(thumbnail.StackJobId, item.m_sStackJobID))
                    {
                        JobThumbnail newPreviewOnlyThumbnail = new JobThumbnail();
                        newPreviewOnlyThumbnail.StackJobId = thumbnail.StackJobId;
                        newPreviewOnlyThumbnail.PreviewThumbnail = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(thumbnail.ThumbnailID);
                        list.Add(newPreviewOnlyThumbnail);
                        break;
                    }

            SelectedThumbnail = list;
        }

        /// <summary>
        /// Brings PreviewThumbnailList in line with the rows. Rows whose thumbnail GUID is empty or
        /// the ignore template are skipped. For the others, a new entry is appended if none has the
        /// job's ID, or it replaces the existing one when the GUID differs. Entries are never
        /// removed here.
        /// </summary>
        private void UpdateContent()
        {
            // Id of the item that we're currently adding thumbnails on
            string currentStackJobID = string.Empty;
            // The predicate captures currentStackJobID, which the loop reassigns before each
            // FindIndex, so it matches the row being processed, and a blank ID matches nothing.
            // Example: a row with ID A and GUID g1, while the list holds A with g0, finds A's
            // index and replaces that entry.
            Predicate<JobThumbnail> jobThumbnailMatch = currentThumbnail => !string.IsNullOrWhiteSpace(currentStackJobID) && currentStackJobID == currentThumbnail.StackJobId;

            foreach (SiCStackJobInfoViewModel stackJobInfo in ItemsCollection)
            {
                if (!string.IsNullOrEmpty(stackJobInfo.GUIDRestorationThumbnail) && !SiSStringTemplates.IsIgnore(stackJobInfo.GUIDRestorationThumbnail))
                {
                    JobThumbnail jobThumbnail = new JobThumbnail();
                    currentStackJobID = jobThumbnail.StackJobId = stackJobInfo.StackJobID;
                    jobThumbnail.ThumbnailID = stackJobInfo.GUIDRestorationThumbnail;

                    int foundIndex = PreviewThumbnailList.FindIndex(jobThumbnailMatch);
                    if (foundIndex == -1)
                        PreviewThumbnailList.Add(jobThumbnail);
                    else if (PreviewThumbnailList[foundIndex].ThumbnailID != jobThumbnail.ThumbnailID)
                        PreviewThumbnailList[foundIndex] = jobThumbnail;
                }

            }

        }
        #endregion

        #region Patient Search on OrderList
        /// <summary>
        /// Will be called by the SiCDataShuldList when we get messages from the 
        /// DataBroker.
        /// </summary>
        /// <param name="data"></param>
        private void SiCStackOrderModel_MessageArrived(SiSMessageGUIMenuData data)
        {
            // UI elements that are bound to SiCJobList are being updated on this thread.
            // Avoid updating the UI here.
            messageQueuePatientSearch.Enqueue(data);
        }

        /// <summary>
        /// Invoked when a new data item is in the queue.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments containing the command.</param>
        private void messageQueuePatientSearch_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIMenuData> e)
        {
            // A null argument throws; while EnableMessageQueuePatientSearch is off, every message
            // is ignored.
            if (e == null)
            {
                throw new ArgumentNullException("Data");
            }

            if (SiCConfigurationManager.Instance.Configuration.StackDataConfiguration.EnableMessageQueuePatientSearch)
            {
                var data = e.Data;
                // Invokes the command processor.
                if (data != null)
                {
                    List<SiSMenuItem> items = data.items;

                    if (items != null)
                    {
                        foreach (SiSMenuItem item in items)
                        {

                            // For SearchPatient entries, Update or Create turns search on and,
                            // when real text is given, sets that text and remembers the message's
                            // menu key; Delete turns search off and empties the text.
                            if (item.eMenuItemFunction.Equals(SiEMenuItemFunction.SearchPatient))
                            {
                                if (item.eMsgAction.Equals(SiEMessageAction.Update) || item.eMsgAction.Equals(SiEMessageAction.Create))
                                {
                                    SetCurrentValue(SiCStackJobModel.searchProperty, true);

                                    if (item.sData != null && !SiSStringTemplates.IsIgnore(item.sData))
                                    {
                                        SetCurrentValue(SiCStackJobModel.searchTextProperty, item.sData);
                                        _searchPatientStepMenuKey = e.Data.menuKey;
                                    }
                                }
                                else if (item.eMsgAction.Equals(SiEMessageAction.Delete))
                                {
                                    SetCurrentValue(SiCStackJobModel.searchProperty, false);
                                    SetCurrentValue(SiCStackJobModel.searchTextProperty, string.Empty);
                                }

                            }

                        }
                    }
                    // Independently of the items, a Delete of the whole menu step that set the
                    // text clears the search and forgets the key.
                    if (e.Data.eMsgAction.Equals(SiEMessageAction.Delete) && e.Data.menuKey.Equals(_searchPatientStepMenuKey))
                    {
                        SetCurrentValue(SiCStackJobModel.searchTextProperty, string.Empty);
                        SetCurrentValue(SiCStackJobModel.searchProperty, false);
                        _searchPatientStepMenuKey = null;
                    }

                }
            }
        }
        #endregion
        #region SiIMonolithicList

        /// <summary>
        /// Nothing needs preparing before an update batch; all the work happens at completion.
        /// </summary>
        public void ListUpdateStarted()
        {
            // nop
        }

        /// <summary>
        /// UpdateContent runs first because UpdateThumbnails reads the PreviewThumbnailList it
        /// fills; the flag is reset before Refresh so that one batch re-sorts the view only once.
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

        #endregion SiIMonolithicList

    }
    #region Data

    /// <summary>
    /// Only used for XAML.NET based reports
    /// </summary>
    public partial class Data
    {
    }
    public partial class TableHeader
    {
    }


    /// <summary>
    /// Only used for XAML.NET based reports
    /// </summary>
    public partial class JobGroup
    {
    }
    #endregion
}
