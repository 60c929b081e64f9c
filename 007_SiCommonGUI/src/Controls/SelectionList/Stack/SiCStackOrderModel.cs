/*
 * Singleton view model for a stack-order selection list. It turns grid and button commands into
 * selection messages for the selection list manager, and it keeps preview thumbnails for the
 * current selection. The static constructor creates the only instance and registers class-wide
 * command bindings on DataGrid and Button, so any grid or button in the application that raises
 * these commands reaches it. Grid selection fills SelectedView, which then feeds both the outgoing
 * message and the selected thumbnails; finishing a list update rebuilds the thumbnail cache from
 * the items. Incoming menu messages are queued and then processed to show or hide the search area
 * and the "new" button.
 */
using System;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.Managers;
    using SiCommonGUI.ViewModel.Data;
    using SiCommonGUI.ViewModel.SelectionList;
    using FenraNo;
    using FenraNo.Base;

    public partial class SiCStackOrderModel : SiCExtendedSelectionListViewModel<SiCStackOrderInfoViewModel, SiSStackOrderInfo>, SiIMonolithicList
    {
        /// <summary>
        /// Receives GUI menu messages from the registered API handler; its ProcessCommand event
        /// hands each queued item to messageQueuePatientSearch_ProcessCommand.
        /// </summary>
        private SiCCommandQueue<SiSMessageGUIMenuData> messageQueuePatientSearch;
        /// <summary>
        /// last search PatientStepMenuKey
        /// </summary>
        private SiCMenuKey _searchPatientStepMenuKey;
        /// <summary>
        /// Deep copy of SelectedView taken on preview mouse down;
        /// DoItemLeftDoubleClickedCommandCommand sends it when the double-clicked order is in it,
        /// so a multi-selection survives the first click of a double-click even though that click
        /// narrows the grid selection.
        /// </summary>
        private List<SiSStackOrderInfo> _oldList;
        /// <summary>
        /// Static timer that starts disabled and serves as a flag: while it runs, which is one
        /// double-click interval after a mouse down, further mouse downs do not retake the
        /// snapshot, so the second click of a double-click keeps the selection from before the
        /// first click.
        /// </summary>
        private static readonly System.Windows.Threading.DispatcherTimer _rememberSelectedListForDoubleClickTimer
            = new System.Windows.Threading.DispatcherTimer { IsEnabled = false };
        #region Private Members

        /// <summary>
        /// Thumbnails for the selected orders; UpdateThumbnails replaces the whole list each time,
        /// so the setter raises the change notification.
        /// </summary>
        private List<OrderThumbnail> selectedThumbnail;

        /// <summary>
        /// Orders currently selected in the grid, holding only ID, path and a selected flag;
        /// SetSelectionView clears and refills it in place, so those edits raise no property
        /// change.
        /// </summary>
        private List<SiSStackOrderInfo> selectedView;

        /// <summary>
        /// Cache of one thumbnail ID per stack order, built from the items by UpdateContent and
        /// searched by UpdateThumbnails; entries are appended or replaced there, and only
        /// ClearItems empties it.
        /// </summary>
        private List<OrderThumbnail> previewThumbnailList;
        #endregion

        #region private Properties
        /// <summary>
        /// Only assigning a new list raises PropertyChanged; adding to or clearing the existing
        /// list does not.
        /// </summary>
        public List<OrderThumbnail> SelectedThumbnail
        {
            get
            {
                return this.selectedThumbnail;
            }

            set
            {
                this.selectedThumbnail = value;
                OnPropertyChanged("SelectedThumbnail");
            }
        }

        private List<SiSStackOrderInfo> SelectedView
        {
            get
            {
                return this.selectedView;
            }

            set
            {
                this.selectedView = value;
                OnPropertyChanged("SelectedView");
            }
        }

        /// <summary>
        /// UpdateContent edits this list in place, which raises no notification; only assignment
        /// does.
        /// </summary>
        public List<OrderThumbnail> PreviewThumbnailList
        {
            get { return this.previewThumbnailList; }
            set
            {
                this.previewThumbnailList = value;
                OnPropertyChanged("PreviewThumbnailList");
            }
        }
        #endregion

        /// <summary>
        /// Private, so the static constructor's instance is the only one. Items are sorted by Date,
        /// newest first, and the menu message handler is registered here.
        /// </summary>
        private SiCStackOrderModel()
        {
            this.ItemsView.SortDescriptions.Add(new SortDescription("Date", ListSortDirection.Descending));
            this.messageQueuePatientSearch = new SiCCommandQueue<SiSMessageGUIMenuData>();
            this.messageQueuePatientSearch.ProcessCommand += messageQueuePatientSearch_ProcessCommand;
            RegisterMessages();
            this.selectedView = new List<SiSStackOrderInfo>();
            this.selectedThumbnail = new List<OrderThumbnail>();
            this.PreviewThumbnailList = new List<OrderThumbnail>();
            this._oldList = new List<SiSStackOrderInfo>();
            // Gives each action button its matching default click type; the Do…Clicked handlers
            // read these properties at the moment of the click, so a consumer can set a different
            // click type for a button.
            this.SetCurrentValue(openButtonSelectionClickTypeProperty, SiESelectionClickType.OPEN);
            this.SetCurrentValue(exportButtonSelectionClickTypeProperty, SiESelectionClickType.EXPORT);
            this.SetCurrentValue(deleteButtonSelectionClickTypeProperty, SiESelectionClickType.DELETE);
            this.SetCurrentValue(archiveButtonSelectionClickTypeProperty, SiESelectionClickType.ARCHIVE);
        }

        #region Dependency Properties
        /// <summary>
        /// Menu key of the "new stack" entry; menu messages set and clear it, and a blank message
        /// with an equal key hides the New button.
        /// </summary>
        public static readonly DependencyProperty buttonMenuKeyNewStackProperty =
            DependencyProperty.Register("ButtonMenuKeyNewStack", typeof (SiCMenuKey), typeof (SiCStackOrderModel));

        public static readonly DependencyProperty openButtonSelectionClickTypeProperty =
            DependencyProperty.Register("OpenButtonSelectionClickType", typeof(SiESelectionClickType), typeof(SiCStackOrderModel));

        public static readonly DependencyProperty exportButtonSelectionClickTypeProperty =
            DependencyProperty.Register("ExportButtonSelectionClickType", typeof(SiESelectionClickType), typeof(SiCStackOrderModel));

        public static readonly DependencyProperty deleteButtonSelectionClickTypeProperty =
            DependencyProperty.Register("DeleteButtonSelectionClickType", typeof(SiESelectionClickType), typeof(SiCStackOrderModel));

        public static readonly DependencyProperty archiveButtonSelectionClickTypeProperty =
            DependencyProperty.Register("ArchiveButtonSelectionClickType", typeof(SiESelectionClickType), typeof(SiCStackOrderModel));

        /// <summary>
        /// Set true by a LABEL_PUSH or LABEL_TOGGLE on the text field headline item, and false by a
        /// LABEL_BLANK.
        /// </summary>
        public static readonly DependencyProperty searchProperty =
            DependencyProperty.Register("Search", typeof(bool), typeof(SiCStackOrderModel));

        public static readonly DependencyProperty searchTextProperty =
            DependencyProperty.Register("SearchText", typeof(string), typeof(SiCStackOrderModel));
        /// <summary>
        /// DependencyProperty for the show New Text.
        /// </summary>
        public static readonly DependencyProperty showNewProperty =
            DependencyProperty.Register("ShowNew", typeof(bool), typeof(SiCStackOrderModel));
        /// <summary>
        /// DependencyProperty for the enableNew Text.
        /// </summary>
        public static readonly DependencyProperty enableNewProperty =
            DependencyProperty.Register("EnableNew", typeof(bool), typeof(SiCStackOrderModel));
        /// <summary>
        /// DependencyProperty for the show New Text.
        /// </summary>
        public static readonly DependencyProperty showNewTextProperty =
            DependencyProperty.Register("ShowNewText", typeof(string), typeof(SiCStackOrderModel));

        /// <summary>
        /// DependencyProperty for the show Open Text.
        /// </summary>
        public static readonly DependencyProperty showOpenTextProperty =
            DependencyProperty.Register("ShowOpenText", typeof(string), typeof(SiCStackOrderModel));

        /// <summary>
        /// DependencyProperty for the show Delete Text.
        /// </summary>
        public static readonly DependencyProperty showDeleteTextProperty =
            DependencyProperty.Register("ShowDeleteText", typeof(string), typeof(SiCStackOrderModel));

        /// <summary>
        /// DependencyProperty for the show Export Text.
        /// </summary>
        public static readonly DependencyProperty showExportTextProperty =
            DependencyProperty.Register("ShowExportText", typeof(string), typeof(SiCStackOrderModel));

        /// <summary>
        /// Gets or sets the MenuKey for new Stack.
        /// </summary>
        public SiCMenuKey ButtonMenuKeyNewStack
        {
            get { return (SiCMenuKey) GetValue(buttonMenuKeyNewStackProperty); }
            set { SetValue(buttonMenuKeyNewStackProperty, value); }
        }

        public SiESelectionClickType OpenButtonSelectionClickType
        {
            get { return (SiESelectionClickType)GetValue(openButtonSelectionClickTypeProperty); }
            set { SetValue(openButtonSelectionClickTypeProperty, value); }
        }

        public SiESelectionClickType ExportButtonSelectionClickType
        {
            get { return (SiESelectionClickType)GetValue(exportButtonSelectionClickTypeProperty); }
            set { SetValue(exportButtonSelectionClickTypeProperty, value); }
        }

        public SiESelectionClickType DeleteButtonSelectionClickType
        {
            get { return (SiESelectionClickType)GetValue(deleteButtonSelectionClickTypeProperty); }
            set { SetValue(deleteButtonSelectionClickTypeProperty, value); }
        }

        public SiESelectionClickType ArchiveButtonSelectionClickType
        {
            get { return (SiESelectionClickType)GetValue(archiveButtonSelectionClickTypeProperty); }
            set { SetValue(archiveButtonSelectionClickTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the search area is shown.
        /// </summary>
        /// <value><c>true</c> if search is shown; otherwise, <c>false</c>.</value>
        public bool Search
        {
            get { return (bool)GetValue(searchProperty); }
            set { SetValue(searchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        public string SearchText
        {
            get { return (string)GetValue(searchTextProperty); }
            set { SetValue(searchTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the new label.
        /// </summary>
        /// <value><c>true</c> if new is shown; otherwise, <c>false</c>.</value>
        public bool ShowNew
        {
            get { return (bool)GetValue(showNewProperty); }
            set { SetValue(showNewProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the ShowNew is enable.
        /// </summary>
        /// <value><c>true</c> if new is enable; otherwise, <c>false</c>.</value>
        public bool EnableNew
        {
            get { return (bool)GetValue(enableNewProperty); }
            set { SetValue(enableNewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the show New Text.
        /// </summary>
        /// <value>The show New Text.</value>
        public string ShowNewText
        {
            get { return (string)GetValue(showNewTextProperty); }
            set { SetValue(showNewTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the show Open Text.
        /// </summary>
        /// <value>The show Open Text.</value>
        public string ShowOpenText
        {
            get { return (string)GetValue(showOpenTextProperty); }
            set { SetValue(showOpenTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the show Delete Text.
        /// </summary>
        /// <value>The show Delete Text.</value>
        public string ShowDeleteText
        {
            get { return (string)GetValue(showDeleteTextProperty); }
            set { SetValue(showDeleteTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the show Export Text.
        /// </summary>
        /// <value>The show Export Text.</value>
        public string ShowExportText
        {
            get { return (string)GetValue(showExportTextProperty); }
            set { SetValue(showExportTextProperty, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// All commands are static and bound at class level in the static constructor, so every
        /// DataGrid or Button that raises one routes it to the singleton.
        /// </summary>
        private static readonly RoutedUICommand itemSelectionChangedCommand = new RoutedUICommand(
            "ItemSelectionChanged", "ItemSelectionChangedCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand ItemSelectionChangedCommand
        {
            get { return itemSelectionChangedCommand; }
        }

        private static readonly RoutedUICommand itemLeftDoubleClickedCommand = new RoutedUICommand(
            "ItemLeftDoubleClicked", "ItemLeftDoubleClickedCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand ItemLeftDoubleClickedCommand
        {
            get { return itemLeftDoubleClickedCommand; }
        }

        private static readonly RoutedUICommand itemDeleteClickedCommand = new RoutedUICommand(
            "ItemDeleteClicked", "ItemDeleteClickedCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand ItemDeleteClickedCommand
        {
            get { return itemDeleteClickedCommand; }
        }

        private static readonly RoutedUICommand itemExportClickedCommand = new RoutedUICommand(
            "ItemExportClicked", "ItemExportClickedCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand ItemExportClickedCommand
        {
            get { return itemExportClickedCommand; }
        }

        private static readonly RoutedUICommand itemOpenClickedCommand = new RoutedUICommand(
            "ItemOpenClicked", "ItemOpenClickedCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand ItemOpenClickedCommand
        {
            get { return itemOpenClickedCommand; }
        }

        private static readonly RoutedUICommand deselectionCommand = new RoutedUICommand(
            "stackOrder", "DeselectionCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand DeselectionCommand
        {
            get { return deselectionCommand; }
        }

        private static readonly RoutedUICommand itemArchiveClickedCommand = new RoutedUICommand(
            "ItemArchiveClicked", "ItemArchiveClickedCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand ItemArchiveClickedCommand
        {
            get { return itemArchiveClickedCommand; }
        }

        private static readonly RoutedUICommand itemPreviewMouseDownCommand = new RoutedUICommand(
            "ItemPreviewMouseDown", "ItemPreviewMouseDownCommand", typeof(SiCStackOrderModel));

        public static RoutedUICommand ItemPreviewMouseDownCommand
        {
            get { return itemPreviewMouseDownCommand; }
        }

        /// <summary>
        /// Takes CanExecute from the item's own delete button model; when the parameter is not an
        /// item view model, CanExecute keeps its default of false and the button stays disabled.
        /// </summary>
        private void CanDoItemDeleteClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var item = e.Parameter as SiCStackOrderInfoViewModel;
            if (item != null)
            {
                e.CanExecute = item.DeleteButtonVM.IsEnabled;
            }
        }

        /// <summary>
        /// Same rule as delete, using the item's archive button model.
        /// </summary>
        private void CanDoItemArchiveClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var item = e.Parameter as SiCStackOrderInfoViewModel;
            if (item != null)
            {
                e.CanExecute = item.ArchiveButtonVM.IsEnabled;
            }
        }

        /// <summary>
        /// Same rule as delete, using the item's export button model.
        /// </summary>
        private void CanDoItemExportClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var item = e.Parameter as SiCStackOrderInfoViewModel;
            if (item != null)
            {
                e.CanExecute = item.ExportButtonVM.IsEnabled;
            }
        }

        /// <summary>
        /// Same rule as delete, using the item's open button model.
        /// </summary>
        private void CanDoItemOpenClickedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var item = e.Parameter as SiCStackOrderInfoViewModel;
            if (item != null)
            {
                e.CanExecute = item.OpenButtonVM.IsEnabled;
            }

        }

        /// <summary>
        /// Deselection is enabled only while SelectedView has entries; otherwise CanExecute stays
        /// false.
        /// </summary>
        private void CanDeselection(object sender, CanExecuteRoutedEventArgs e)
        {
            if (SelectedView.Count > 0)
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Open, Export, Delete and Archive ignore the command parameter and act on the whole
        /// SelectedView, with the click type read from the matching dependency property.
        /// </summary>
        private void DoItemOpenClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SendSelectedElements(OpenButtonSelectionClickType);
        }

        private void DoItemExportClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SendSelectedElements(ExportButtonSelectionClickType);
        }

        private void DoItemDeleteClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
           SendSelectedElements(DeleteButtonSelectionClickType);
        }

        private void DoItemArchiveClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SendSelectedElements(ArchiveButtonSelectionClickType);
        }


        /// <summary>
        /// The order matters: the selection is rebuilt from the grid first, then broadcast, then
        /// the thumbnails are derived from the new SelectedView.
        /// </summary>
        private void DoItemSelectionChangedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender);
            SendSelectedElements(SiESelectionClickType.SELECTED);
            this.UpdateThumbnails();
        }

        /// <summary>
        /// Runs before the selection changes. The first mouse down, while the timer is stopped,
        /// snapshots the current selection; later mouse downs inside the double-click window leave
        /// that snapshot alone.
        /// </summary>
        private void DoItemPreviewMouseDownCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (!_rememberSelectedListForDoubleClickTimer.IsEnabled)
            {
                // Deep copy, so the in-place Clear and refill of SelectedView by the selection
                // command that follows the click cannot alter the snapshot.
                _oldList = SiCDeepCopyHelper.DeepCopy(SelectedView);
            }

            // DoubleClickTime is in milliseconds; for example, 500 gives a 0.5 second window
            // during which the snapshot is kept.
            _rememberSelectedListForDoubleClickTimer.Interval = new TimeSpan(0, 0, 0, 0, System.Windows.Forms.SystemInformation.DoubleClickTime);
            _rememberSelectedListForDoubleClickTimer.Tick += RememberSelectedListForDoubleClickTimer_Tick;
            _rememberSelectedListForDoubleClickTimer.Start();
        }

        /// <summary>
        /// The first tick stops the timer and unsubscribes, which closes the window, so the next
        /// mouse down takes a fresh snapshot.
        /// </summary>
        private void RememberSelectedListForDoubleClickTimer_Tick(object sender, EventArgs e)
        {
            _rememberSelectedListForDoubleClickTimer.Stop();
            _rememberSelectedListForDoubleClickTimer.Tick -= RememberSelectedListForDoubleClickTimer_Tick;
        }

        /// <summary>
        /// Rebuilds SelectedView from the grid's selected rows. If the sender is not a DataGrid or
        /// SelectedItems is null, the previous selection is kept. Rows that are not stack order
        /// view models or are disabled are skipped, so selecting three rows of which one is
        /// disabled yields two entries.
        /// </summary>
        private void SetSelectionView(object sender)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid is null) { return; }

            var items = dataGrid.SelectedItems;
            if (items is null) { return; }

            SelectedView.Clear();

            foreach (var item in items)
            {
                var orderModel = item as SiCStackOrderInfoViewModel;
                if (orderModel is null || !orderModel.IsEnabled) { continue; }

                var orderInfo = new SiSStackOrderInfo
                {
                    m_sStackOrderID = orderModel.StackOrderID,
                    m_sStackPath = orderModel.StackPath,
                    isSelected = true
                };

                SelectedView.Add(orderInfo);
            }
        }

        /// <summary>
        /// When the sender is a grid, clears both the grid selection and SelectedView. In every
        /// case it then sends a SELECTED message; with an empty selection that message carries an
        /// empty job list instead of order info.
        /// </summary>
        private void DoDeselection(object sender, ExecutedRoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            var selectedItems = dataGrid?.SelectedItems;

            if (selectedItems != null)
            {
                selectedItems.Clear();
                SelectedView.Clear();
            }

            SendSelectedElements(SiESelectionClickType.SELECTED);
        }

        /// <summary>
        /// Builds one message targeted at the stack filter function buttons view. With a selection,
        /// aStackOrderInfo is SelectedView; with none, aStackOrderInfo is left unset and an empty
        /// aStackJobInfo list is sent instead, so receivers see an empty selection for both
        /// deselection and an empty click.
        /// </summary>
        private void SendSelectedElements(SiESelectionClickType clickType)
        {
            var messageData = new SiSMessageWFASelectionListData
            {
                selectionClickType = clickType,
                selectionListKey =
                            new SiCSelectionListKey(SiESelectionTarget.STACK_FILTER_FUNCTION_BUTTONS_VIEW)
            };

            if (SelectedView.Count > 0)
            {
                messageData.aStackOrderInfo = SelectedView;
            }
            else
            {
                messageData.aStackJobInfo = new List<SiSStackJobInfo>();
            }

            SiCSelectionListManager.Instance.Send(messageData);
        }

        /// <summary>
        /// A null or non-view-model parameter sends nothing. If the clicked order is in the
        /// mouse-down snapshot, the whole snapshot is sent as DOUBLE_CLICKED; otherwise only the
        /// clicked order is sent. Example: with A, B and C selected, the first click on B narrows
        /// the grid to B, but the snapshot still holds all three, so double-clicking B sends A, B
        /// and C; double-clicking D, which is not in the snapshot, sends only D.
        /// </summary>
        private void DoItemLeftDoubleClickedCommandCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var item = e.Parameter as SiCStackOrderInfoViewModel;
            if (item != null)
            {
                foreach(var oldItem in _oldList)
                {
                    if (oldItem.m_sStackOrderID.Equals(item.StackOrderID))
                    {
                        var messageOld = new SiSMessageWFASelectionListData
                        {
                            aStackOrderInfo = _oldList,
                            selectionListKey =
                                new SiCSelectionListKey(SiESelectionTarget.STACK_FILTER_FUNCTION_BUTTONS_VIEW),
                            selectionClickType = SiESelectionClickType.DOUBLE_CLICKED
                        };
                        SiCSelectionListManager.Instance.Send(messageOld);
                        return;
                    }
                }
                
                var message = new SiSMessageWFASelectionListData();
                // The single-item fallback carries only ID and path, and unlike SetSelectionView
                // it does not set isSelected.
                var info = new SiSStackOrderInfo
                {
                    m_sStackOrderID = item.StackOrderID,
                    m_sStackPath = item.StackPath
                };

                message.aStackOrderInfo = new List<SiSStackOrderInfo>();
                message.aStackOrderInfo.Add(info);
                message.selectionClickType = SiESelectionClickType.DOUBLE_CLICKED;
                message.selectionListKey =
                            new SiCSelectionListKey(SiESelectionTarget.STACK_FILTER_FUNCTION_BUTTONS_VIEW);
                SiCSelectionListManager.Instance.Send(message);
            }
        }
        #endregion Commands

        /// <summary>
        /// Assigned once, in the static constructor, before any command binding refers to it.
        /// </summary>
        private static readonly SiCStackOrderModel _instance;

        /// <summary>
        /// Gets the singleton Instance.
        /// To be backwards compatible corresponding nonstatic Properties also exist.
        /// </summary>
        public static SiCStackOrderModel Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The instance is created first because each binding below takes handlers from it.
        /// Registering on the DataGrid and Button types attaches the handlers to every instance of
        /// those types: selection, double-click, deselection and preview mouse down for grids, and
        /// open, export, delete and archive, each with its CanExecute check, for buttons.
        /// </summary>
        static SiCStackOrderModel()
        {
            _instance = new SiCStackOrderModel();
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(ItemSelectionChangedCommand, Instance.DoItemSelectionChangedCommand));
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(ItemLeftDoubleClickedCommand, Instance.DoItemLeftDoubleClickedCommandCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ItemDeleteClickedCommand, Instance.DoItemDeleteClickedCommand, Instance.CanDoItemDeleteClickedCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ItemExportClickedCommand, Instance.DoItemExportClickedCommand, Instance.CanDoItemExportClickedCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ItemOpenClickedCommand, Instance.DoItemOpenClickedCommand, Instance.CanDoItemOpenClickedCommand));
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(DeselectionCommand, Instance.DoDeselection, Instance.CanDeselection));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(ItemArchiveClickedCommand, Instance.DoItemArchiveClickedCommand, Instance.CanDoItemArchiveClickedCommand));
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(ItemPreviewMouseDownCommand, Instance.DoItemPreviewMouseDownCommand));
        }

        /// <summary>
        /// Creates a row view model and fills it from the info through Update(info, true).
        /// </summary>
        protected override SiCStackOrderInfoViewModel CreateItemModel(SiSStackOrderInfo info)
        {
            var model = new SiCStackOrderInfoViewModel();
            model.Update(info, true);
            return model;
        }

        /// <summary>
        /// Linear search of ItemsCollection by stack order ID; returns the first match, or null
        /// when no item has that ID.
        /// </summary>
        protected override SiCStackOrderInfoViewModel GetItemModel(SiSStackOrderInfo info)
        {
            foreach (var model in ItemsCollection)
            {
                if (info.m_sStackOrderID.Equals(model.StackOrderID))
                {
                    return model;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles the case that a stack is deleted from outside
        /// </summary>
        public override bool RemoveItem(SiSListItemInfoBase info)
        {
            // After any removal, the whole selection is cleared, not only the removed item, and
            // the view's current item is reset, so a stack deleted from outside cannot stay in
            // later selection messages.
            var result = base.RemoveItem(info);
            // Remove from Selected Stacks!
            this.SelectedView.Clear();
            ItemsView.MoveCurrentTo(null);

            return result;
        }

        /// <summary>
        /// Empties the items and all three lists; UpdateThumbnails then assigns a new empty
        /// SelectedThumbnail, which raises the notification that Clear alone would not.
        /// </summary>
        public override void ClearItems()
        {
            base.ClearItems();
            SelectedView.Clear();
            SelectedThumbnail.Clear();
            PreviewThumbnailList.Clear();
            UpdateThumbnails();
        }

        /// <summary>
        /// Syncs the preview cache with the items. Each item with a non-empty thumbnail GUID that
        /// is not an ignore template yields an entry, which is appended when its order is new and
        /// replaces the cached entry when the thumbnail ID differs. Example: cache (S1,G1); item S1
        /// with G2 replaces it; S2 with G3 is appended; S1 with G1 leaves the cache unchanged.
        /// </summary>
        private void UpdateContent()
        {
            string currentStackOrderID = string.Empty;
            // The lambda captures currentStackOrderID, so FindIndex compares against whatever
            // order ID was assigned last; a blank ID never matches, so such entries are always
            // appended.
            Predicate<OrderThumbnail> predicate = (currentThumbnail) => !string.IsNullOrWhiteSpace(currentStackOrderID) && currentStackOrderID == currentThumbnail.StackOrderId;

            foreach (SiCStackOrderInfoViewModel stackOrder in this.ItemsCollection)
            {
                // only update if the guid is valid
                if (!string.IsNullOrEmpty(stackOrder.GUIDStackThumbnail)
                    && !SiSStringTemplates.IsIgnore(stackOrder.GUIDStackThumbnail))
                {
                    OrderThumbnail orderThumbnail = new OrderThumbnail();
                    // Assigns the captured ID before FindIndex runs; without this, the predicate
                    // would still test the previous order's ID.
                    currentStackOrderID = orderThumbnail.StackOrderId = stackOrder.StackOrderID;
                    orderThumbnail.ThumbnailID = stackOrder.GUIDStackThumbnail;

                    //Check if there exidst stored preview thumbnals before adding
                    int indexInPreviewThumbnail = this.PreviewThumbnailList.FindIndex(predicate);

                    //If an previous thumbnail exist: Update it otherwise create a new one.
                    if (indexInPreviewThumbnail == -1)
                    {
                        this.PreviewThumbnailList.Add(orderThumbnail);
                    }
                    else if (this.PreviewThumbnailList[indexInPreviewThumbnail].ThumbnailID != orderThumbnail.ThumbnailID)
                    {
                        this.PreviewThumbnailList[indexInPreviewThumbnail] = orderThumbnail;
                    }
                }
            }
        }

        /// <summary>
        /// For each selected order, in selection order, takes the first cache entry with the same
        /// ID and turns its thumbnail ID into an image brush. Orders without a cache entry get no
        /// thumbnail, so the result can be shorter than the selection.
        /// </summary>
        private void UpdateThumbnails()
        {
            var tempSelectedThumbnail = new List<OrderThumbnail>();

            foreach (var stackOrder in this.SelectedView)
            {
                foreach (var thumbnail in this.PreviewThumbnailList)
                {
                    if (string.Equals(thumbnail.StackOrderId, stackOrder.m_sStackOrderID))
                    {
                        var val = new OrderThumbnail();
                        val.StackOrderId = thumbnail.StackOrderId;
                        val.PreviewThumbnail = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(thumbnail.ThumbnailID);
                        tempSelectedThumbnail.Add(val);
                        break;
                    }
                }
            }

            this.SelectedThumbnail = tempSelectedThumbnail;
        }

        /// <summary>
        /// Only enqueues; processing happens when the queue raises ProcessCommand.
        /// </summary>
        private void SiCStackOrderModel_MessageArrived(SiSMessageGUIMenuData data)
        {
            this.messageQueuePatientSearch.Enqueue(data);
        }

        /// <summary>
        /// Registers with the API message manager's handler for GUI step menu level 2 messages; the
        /// cast selects the handler's delegate type for the method group.
        /// </summary>
        private void RegisterMessages()
        {
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(VelleVan.SiCAPIMessageGUIStepMenuLevel2)).Register(
                (VelleVan.SiCAPIMessageHandler<SiSMessageGUIMenuData>.MsgDelegate)SiCStackOrderModel_MessageArrived);
        }

        /// <summary>
        /// Processes one queued menu message; a null event argument throws, and nothing happens
        /// when the configuration disables patient-search messages. Each item addresses either the
        /// search field (text field headline) or the New button (stack ID field headline): push or
        /// toggle shows it, blank hides it. A message-level blank then hides whichever of the two
        /// was shown by that same menu key.
        /// </summary>
        private void messageQueuePatientSearch_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIMenuData> e)
        {
            if (e == null) { throw new ArgumentNullException(nameof(e)); }

            if (!SiCConfigurationManager.Instance.Configuration.StackDataConfiguration
                .EnableMessageQueuePatientSearch)
            {
                return;
            }

            var messageData = e.Data;
            if (messageData != null)
            {
                var messageItems = messageData.items;
                if (messageItems != null)
                {
                    foreach (var item in messageItems)
                    {

                        if (item.eMenuItemFunction.Equals(SiEMenuItemFunction.WFA_TEXT_FIELD_HEADLINE))
                        {
                            if (item.eMsgAction.Equals(SiEMessageAction.LABEL_PUSH)
                                || item.eMsgAction.Equals(SiEMessageAction.LABEL_TOGGLE))
                            {
                                // Search is set through the property setter here, while the other
                                // branches use SetCurrentValue.
                                this.Search = true;
                                // A null or ignore-template text keeps the previous search text,
                                // and the menu key is remembered only when text was applied, so
                                // only that key's later blank message clears the search.
                                if (item.sData != null && !SiSStringTemplates.IsIgnore(item.sData))
                                {
                                    this.SetCurrentValue(searchTextProperty, item.sData);
                                    this._searchPatientStepMenuKey = e.Data.menuKey;
                                }
                            }
                            else if (item.eMsgAction.Equals(SiEMessageAction.LABEL_BLANK))
                            {
                                this.SetCurrentValue(searchProperty, false);
                                this.SetCurrentValue(searchTextProperty, string.Empty);
                            }
                        }
                        else if (item.eMenuItemFunction.Equals(SiEMenuItemFunction.WFA_STACK_ID_FIELD_HEADLINE))
                        {
                            if (item.eMsgAction.Equals(SiEMessageAction.LABEL_PUSH)
                                || item.eMsgAction.Equals(SiEMessageAction.LABEL_TOGGLE))
                            {
                                this.SetCurrentValue(showNewProperty, true);
                                // Stores the key so that a later message-level blank with the same
                                // key can hide the button.
                                this.SetCurrentValue(buttonMenuKeyNewStackProperty, e.Data.menuKey);

                                if (item.sData != null && !SiSStringTemplates.IsIgnore(item.sData))
                                {
                                    this.SetCurrentValue(showNewTextProperty, item.sData);
                                }

                                // isEnabled is nullable; when it is absent, EnableNew keeps its
                                // previous value.
                                if (item.isEnabled.HasValue)
                                {
                                    this.SetCurrentValue(enableNewProperty, item.isEnabled.Value);
                                }
                            }
                            else if (item.eMsgAction.Equals(SiEMessageAction.LABEL_BLANK))
                            {
                                this.SetCurrentValue(showNewProperty, false);
                                this.SetCurrentValue(buttonMenuKeyNewStackProperty, null);
                                this.SetCurrentValue(showNewTextProperty, string.Empty);
                                this.SetCurrentValue(enableNewProperty, false);
                            }
                        }
                    }
                }

                // Both key checks below can apply to the same blank message, hiding search and New
                // together.
                if (e.Data.eMsgAction.Equals(SiEMessageAction.LABEL_BLANK))
                {
                    if ((e.Data.menuKey).Equals(this._searchPatientStepMenuKey))
                    {
                        this.SetCurrentValue(searchTextProperty, string.Empty);
                        this.SetCurrentValue(searchProperty, false);
                        // Forgetting the key means only a new push or toggle with text sets up
                        // this check again.
                        this._searchPatientStepMenuKey = null;
                    }

                    if ((e.Data.menuKey).Equals(this.ButtonMenuKeyNewStack))
                    {
                        this.SetCurrentValue(showNewTextProperty, string.Empty);
                        this.SetCurrentValue(buttonMenuKeyNewStackProperty, null);
                        this.SetCurrentValue(showNewProperty, false);
                        this.SetCurrentValue(enableNewProperty, false);
                    }
                }
                // Makes WPF re-run the CanExecute handlers after the state changes above.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Nothing is done when a list update starts; all work happens on completion.
        /// </summary>
        public void ListUpdateStarted()
        {
        }

        /// <summary>
        /// The cache is refreshed from the new items before the selected thumbnails are derived
        /// from it; reversing the two calls would show thumbnails from the previous items.
        /// </summary>
        public void ListUpdateCompleted()
        {
            UpdateContent();
            UpdateThumbnails();
        }
    }
}
