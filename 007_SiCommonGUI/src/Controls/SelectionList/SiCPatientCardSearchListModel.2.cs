/*
 * Single shared model behind the patient search result grid. It binds two routed commands to every
 * DataGrid, and those commands send selection messages to the selection list manager. A single
 * click sends its message at once. It then starts a timer that runs for the system double-click
 * time, and when the timer fires the view is refreshed and CollectionUpdate is raised.
 * ListUpdateCompleted refreshes right away only while that timer is idle. Added or updated
 * patients marked as selected become SelectedItem.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCPatientCardSearchListModel : SiCSelectionListModel<SiSPatient>, SiIMonolithicList
    {
        /// <summary>
        /// The selected <see cref="SiCommonGUI.ViewModel.Data.SiCPatientViewModel"/>
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("SelectedItem")]
        public new SiCommonGUI.ViewModel.Data.SiCPatientViewModel SelectedItem
        {
            get { return (SiCommonGUI.ViewModel.Data.SiCPatientViewModel)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is null; the new keyword hides the base
        /// SelectedItem, and code that holds a base-type reference reaches the base property
        /// instead.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                            "SelectedItem",
                            typeof(SiCommonGUI.ViewModel.Data.SiCPatientViewModel),
                            typeof(SiCPatientCardSearchListModel));

        #region member

        /// <summary>
        /// View over Items built in the constructor; refreshes and ContainsId work on it.
        /// </summary>
        private readonly ListCollectionView _viewCollection;
        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the process.
        /// </summary>
        private static SiCPatientCardSearchListModel _instance;
        private readonly RoutedUICommand _selectedPatientChangedCommand = new RoutedUICommand("patient", "SelectedPatientChangedCommand", typeof(SiCPatientCardSearchListModel));
        /// <summary>
        /// After a single click the refresh of the list is delayed by the system double-click time.
        /// </summary>
        private DispatcherTimer doubleClickWaitTimer;
        private readonly RoutedUICommand _patientDoubleClickCommand = new RoutedUICommand("patient", "PatientDoubleClickCommand", typeof(SiCPatientCardSearchListModel));

        #endregion

        #region properties

        /// <summary>
        /// Provide the <see cref="ListCollectionView"/> of the items in the data grid.
        /// </summary>
        public ListCollectionView ViewCollection
        {
            get
            {
                return _viewCollection;
            }
        }

        /// <summary>
        /// Retrieves the singelton instance of the model of the patient search result list
        /// </summary>
        public static SiCPatientCardSearchListModel Instance
        {
            get
            {
                // Instance never returns null, because InitInstance creates the model on first
                // access.
                InitInstance();
                return _instance;
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Invoked when item was added, deleted or was edited in case it is enclosed
        /// directly or indirectly inside this list view
        /// </summary>
        public event EventHandler CollectionUpdate;

        #endregion

        /// <summary>
        /// Creates the model only when none exists, so repeated calls return the same object.
        /// </summary>
        private static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCPatientCardSearchListModel();
            }
        }

        /// <summary>
        /// The command bindings are registered on the DataGrid class, so they apply to every
        /// DataGrid and route to this one object. The private constructor together with the
        /// singleton keeps that registration from being repeated.
        /// </summary>
        private SiCPatientCardSearchListModel() : base()

        {
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(SelectedPatientChangedCommand, DoSelectionCommand, CanDoClickCommand));
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(PatientDoubleClickCommand, DoDoubleClickCommand, CanDoClickCommand));

            this._viewCollection = new ListCollectionView(this.Items);

            // The timer is created stopped; its interval and Tick handler are attached on each
            // single click.
            doubleClickWaitTimer = new DispatcherTimer();
        }

        /// <summary>
        /// Routed command to forward information about which patient in the search list is currently selected/highlighted.
        /// </summary>
        public RoutedUICommand SelectedPatientChangedCommand
        {
            get { return this._selectedPatientChangedCommand; }
        }

        private void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Each click attaches the Tick handler and then starts the timer. The handler detaches
        /// itself when it fires, so the refresh runs once per wait.
        /// </summary>
        private void DoSelectionCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e != null)
            {
                doubleClickWaitTimer.Tick += doubleClickWaitTimer_Tick;
                // DoubleClickTime is in milliseconds; for example, 500 gives a 500 ms wait before
                // the list refreshes.
                doubleClickWaitTimer.Interval = new TimeSpan(0, 0, 0, 0, System.Windows.Forms.SystemInformation.DoubleClickTime);
                doubleClickWaitTimer.Start();

                // The selection message goes out now; only the list refresh waits for the timer.
                SendSelection(SiESelectionClickType.Selected, e);
            }
        }

        /// <summary>
        /// Routed command to forward information about double clicks on patients in the search list.
        /// </summary>
        public RoutedUICommand PatientDoubleClickCommand
        {
            get { return this._patientDoubleClickCommand; }
        }

        private void DoDoubleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e != null)
            {
                // A double click sends its message without starting the timer.
                SendSelection(SiESelectionClickType.DoubleClicked, e);
            }
        }

        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        /// <summary>
        /// Returns false for a null or empty id. Otherwise it looks for a patient whose ExtId
        /// equals the id, searching the view rather than Items.
        /// </summary>
        public bool ContainsId(string id)
        {
            bool isContaining = false;

            if (!String.IsNullOrEmpty(id))
            {
                isContaining = this.ViewCollection.OfType<SiCommonGUI.ViewModel.Data.SiCPatientViewModel>().Any(patientVM => patientVM.ExtId == id);
            }

            return isContaining;
        }

        /// <summary>
        /// Only sets a selection and never clears one, so an item not marked as selected leaves
        /// SelectedItem unchanged. SetCurrentValue keeps any binding on the property.
        /// </summary>
        private void SetSelectedItem(SiSPatient info, SiISelectionListItem itemModel)
        {
            if (info.isSelected.Value && itemModel != null)
            {
                this.SetCurrentValue(SelectedItemProperty, itemModel);
            }
        }

        /// <summary>
        /// Uses the grid's CurrentItem; nothing is sent if the command source is not a DataGrid or
        /// the current row is not a patient view model.
        /// </summary>
        private void SendSelection(SiESelectionClickType click, ExecutedRoutedEventArgs e)
        {
            DataGrid selection = e.Source as DataGrid;

            if (selection != null)
            {
                var item = selection.CurrentItem as SiCommonGUI.ViewModel.Data.SiCPatientViewModel;
                if (item == null)
                {
                    return;
                }

                var message = PrepareMessage(item);

                if (message != null)
                {
                    message.selectionClickType = click;

                    // Tags the message with this list's key before sending, so the receiver can
                    // tell which list it came from.
                    message.selectionListKey = this.GuiElementKey;
                    SiCSelectionListManager.Instance.Send(message);
                }
            }
        }

        /// <summary>
        /// Only the patient's UUID is put into the message.
        /// </summary>
        private SiSMessageWFASelectionListData PrepareMessage(SiCommonGUI.ViewModel.Data.SiCPatientViewModel item)
        {
            var result = new SiSMessageWFASelectionListData();
            result.m_sUUID = item.UUID;

            return result;
        }

        private void doubleClickWaitTimer_Tick(object sender, EventArgs e)
        {
            // Stops and detaches first, so the timer fires only once per click.
            doubleClickWaitTimer.Stop();
            doubleClickWaitTimer.Tick -= doubleClickWaitTimer_Tick;

            ViewCollection.Refresh();
            CollectionUpdate?.Invoke(this, new EventArgs());
        }

        protected override void OnItemAdded(SiSPatient info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);

            this.SetSelectedItem(info, itemModel);
        }

        protected override void OnItemUpdated(SiSPatient info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);

            this.SetSelectedItem(info, itemModel);
        }

        /// <summary>
        /// Returns an empty patient view model; the info argument is not read here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSPatient info)
        {
            var result = new SiCommonGUI.ViewModel.Data.SiCPatientViewModel();
            return result;
        }

        /// <summary>
        /// Returns null when the factory has no comparer for this record. Otherwise it scans Items
        /// in order and returns the first view model the comparer accepts, or null.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSPatient info)
        {
            var comparer = SiCItemViewModelComparerFactory.CreateComparer(info);

            if (comparer == null)
            {
                return null;
            }

            foreach (SiCommonGUI.ViewModel.Data.SiCPatientViewModel item in Items)
            {
                if (comparer.Compare(item, info))
                {
                    return item;
                }
            }

            return null;
        }

        protected override void OnSortDirectionChanged(ListSortDirection sortDirection)
        {
            base.OnSortDirectionChanged(sortDirection);
        }

        /// <summary>
        /// supply <see cref="SiIMonolithicList"/> interface
        /// </summary>
        public void ListUpdateStarted()
        {
        }

        /// <summary>
        /// While the double-click timer runs, the refresh is skipped here; the timer's Tick
        /// performs it once the wait ends.
        /// </summary>
        public void ListUpdateCompleted()
        {
            if (!doubleClickWaitTimer.IsEnabled)
            {
                ViewCollection.Refresh();
                CollectionUpdate?.Invoke(this, new EventArgs());
            }
        }
    }
}
