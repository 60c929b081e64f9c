/*
 * Provides a single shared patient selection list that sends a patient's UUID to
 * SiCSelectionListManager when a grid row is clicked. The constructor registers class-wide
 * DataGrid command bindings, so single and double clicks on any DataGrid reach this instance. A
 * single click starts a timer set to the system double-click time and holds back the view refresh
 * until it ticks. This keeps a refresh from breaking a double click. ListUpdateCompleted refreshes
 * at once only while that timer is idle. Added or updated patients that are flagged as selected
 * become SelectedItem.
 */
using VelleVan.Consts;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel.Data.Visitor;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Forms;

namespace SiCommonGUI.Controls.SelectionList
{
	/// <summary>
	/// Selection list for Patients
	/// </summary>
	public class SiCPatientCardSearchListModel : SiCSelectionListModel<SiSPatient>, SiIMonolithicList
	{
		#region Fields (11) 

		/// <summary>
		/// Owned by this type. The instance field is safe to use for class bindings because the
		/// private constructor runs only through Instance.
		/// </summary>
		private readonly RoutedUICommand _selectedPatientChangedCommand = new RoutedUICommand("patient", "SelectedPatientChangedCommand",
																			 typeof(SiCPatientCardSearchListModel));

		private readonly RoutedUICommand _patientDoubleClickCommand = new RoutedUICommand("patient", "PatientDoubleClickCommand",
																			 typeof(SiCPatientCardSearchListModel));

		private readonly ListCollectionView _viewCollection;

		#endregion Fields 

		#region Constructors (1) 

		private SiCPatientCardSearchListModel()
		{
			// A class command binding applies to every DataGrid in the application, not to one
			// grid instance.
			CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
				new CommandBinding(this.SelectedPatientChangedCommand, DoSelectionCommand, CanDoClickCommand));

			CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
                new CommandBinding(this.PatientDoubleClickCommand, DoDoubleClickCommand, CanDoClickCommand));

			// Wraps the base list's Items; it is refreshed by hand after updates or after the
			// double-click wait.
			_viewCollection = new ListCollectionView(Items);
            doubleClickWaitTimer = new DispatcherTimer();
		}

		#endregion Constructors 

		#region Events (1) 

		/// <summary>
		/// Raised right after each ViewCollection refresh, from the timer tick or from
		/// ListUpdateCompleted.
		/// </summary>
		public event EventHandler CollectionUpdate;

		#endregion Events 

		#region Properties (5) 

		/// <summary>
		/// Called on selection changed of the ViewCollection
		/// see XAML
		/// </summary>
		public RoutedUICommand SelectedPatientChangedCommand
		{
			get
			{
				return _selectedPatientChangedCommand;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("SelectedItem")]
		public SiCPatientViewModel SelectedItem
		{
			get
			{
				return (SiCPatientViewModel)GetValue(SelectedItemProperty);
			}
			set
			{
				SetValue(SelectedItemProperty, value);
			}
		}

		public ListCollectionView ViewCollection
		{
			get
			{
				return _viewCollection;
			}
		}

		private void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			// Both commands can always run; the handlers check the source themselves.
			e.CanExecute = true;

		}

		private void DoSelectionCommand(object sender, ExecutedRoutedEventArgs e)
		{
			if (e != null)
			{
                //the collection is refreshed only after the timer elapses,
                //otherwise a double click on the same item would not raise the double click event
                doubleClickWaitTimer.Tick += doubleClickWaitTimer_Tick;
                // The WinForms double-click time is in milliseconds, so a 500 ms setting delays
                // the refresh by 500 ms.
                doubleClickWaitTimer.Interval = new TimeSpan(0, 0, 0, 0, SystemInformation.DoubleClickTime);
                doubleClickWaitTimer.Start();

                // The selection is sent at once; only the refresh waits for the timer.
                SendSelection(SiESelectionClickType.ESELECTIONCLICKTYPE_SINGLE_CLICK, e);
			}
		}

		/// <summary>
		/// Called on double click of a patient item
		/// see XAML
		/// </summary>
		public RoutedUICommand PatientDoubleClickCommand
		{
			get
			{
				return _patientDoubleClickCommand;
			}
		}

		private void DoDoubleClickCommand(object sender, ExecutedRoutedEventArgs e)
		{
			if (e != null)
			{
				SendSelection(SiESelectionClickType.ESELECTIONCLICKTYPE_DOUBLE_CLICK, e);
            }
		}

		public override bool ShowOnCrystalLayer()
		{
			return false;
		}

		/// <summary>
		/// Returns false for null or empty ids. Otherwise it checks whether any patient in the view
		/// has an ExtId equal to id.
		/// </summary>
		public bool ContainsId(string id)
		{
			bool id_found = false;
			if (!String.IsNullOrEmpty(id))
			{
				id_found = ViewCollection.OfType<SiCPatientViewModel>().Any(patientVM => patientVM.ExtId == id);
			}
			return id_found;
		}

	    private static SiCPatientCardSearchListModel _instance;

	    /// <summary>
	    /// Creates the instance on first access; later reads return the same object.
	    /// </summary>
	    public static SiCPatientCardSearchListModel Instance
	    {
	        get
	        {
	            
	            InitInstance();

	            return _instance;
	        }
	    }
        

	    private static void InitInstance()
	    {
            if (_instance == null)
            {
                _instance = new SiCPatientCardSearchListModel();
            }
	    }

	    #endregion Properties 

		#region Methods (7) 

		private void SetSelectedItem(SiSPatient info, FenraNo.SelectionList.SiISelectionListItem itemModel)
		{
			// Selection is only set and never cleared here. isSelected must hold a value, because
			// reading .Value on an empty nullable throws.
			if (info.isSelected.Value && itemModel != null)
			{
				// SetCurrentValue changes the value without replacing any binding on SelectedItem.
				SetCurrentValue(SelectedItemProperty, itemModel);
			}
		}
		private void SendSelection(SiESelectionClickType click, ExecutedRoutedEventArgs e)
		{
			// Nothing is sent unless the command came from a DataGrid whose current item is a
			// patient view model.
			System.Windows.Controls.DataGrid grid = e.Source as System.Windows.Controls.DataGrid;

			if (grid != null)
			{
				SiCPatientViewModel item = grid.CurrentItem as SiCPatientViewModel;

				if (item == null)
				{
					return;
				}

				SiSMessageWFASelectionListData message = PrepareMessage(item);

				if (message != null)
				{
					message.selectionClickType = click;
					// GuiElementKey tells the manager which list the click came from.
					message.selectionListKey = GuiElementKey;
					SiCSelectionListManager.Instance.Send(message);
				}
			}
		}

		private SiSMessageWFASelectionListData PrepareMessage(SiCPatientViewModel item)
		{
			SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();

			// Only the UUID is filled in; the click type and list key are added by SendSelection.
			data.m_sUUID = item.UUID;
			return data;
		}

        /// <summary>
        /// Waits until double-click event will fire
        /// For this moment, collection is not refreshed to not get in conflict with adding/deletion/update of new cases
        /// </summary>
	    private readonly DispatcherTimer doubleClickWaitTimer;

	    /// <summary>
	    /// Stops the timer and unsubscribes the handler, so each DoSelectionCommand subscription
	    /// causes one deferred refresh.
	    /// </summary>
	    void doubleClickWaitTimer_Tick(object sender, EventArgs e)
	    {
	        doubleClickWaitTimer.Stop();
            doubleClickWaitTimer.Tick -= doubleClickWaitTimer_Tick;

	        ViewCollection.Refresh();

	        if (CollectionUpdate != null)
	        {
	            CollectionUpdate(this, new EventArgs());
	        }
	    }

        /// <summary>
        /// Registered on this type so SelectedItem can be bound and set through SetCurrentValue.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(SiCPatientViewModel), typeof(SiCPatientCardSearchListModel));

		protected override void OnItemAdded(SiSPatient info, FenraNo.SelectionList.SiISelectionListItem itemModel)
		{
			base.OnItemAdded(info, itemModel);

			SetSelectedItem(info, itemModel);
		}

		protected override void OnItemUpdated(SiSPatient info, FenraNo.SelectionList.SiISelectionListItem itemModel)
		{
			base.OnItemUpdated(info, itemModel);
			
			SetSelectedItem(info, itemModel);
		}

		protected override SiISelectionListItem CreateItemModel(SiSPatient info)
		{
			// Ignores info and returns an empty patient model.
			SiCPatientViewModel model = new SiCPatientViewModel();

			return model;
		}

		protected override SiISelectionListItem GetItemModel(SiSPatient info)
		{
			// The factory picks the comparer from info; without one, no existing item can match,
			// so null is returned.
			SiISelectionListItemViewModelComparer comparer = SiCItemViewModelComparerFactory.CreateComparer(info);

			if (comparer == null)
			{
				return null;
			}

			// The loop casts every item, so Items must hold only SiCPatientViewModel objects.
			foreach (SiCPatientViewModel item in Items)
			{
				if (comparer.Compare(item, info))
				{
					return item;
				}
			}

			return null;
		}

		
		protected override void OnSortDirectionChanged(System.ComponentModel.ListSortDirection sortDirection)
		{
			// Only calls the base class.
			base.OnSortDirectionChanged(sortDirection);
		}

		#endregion Methods 

        #region SiIMonolithicList Members

        public void ListUpdateStarted()
        {
        }

        public void ListUpdateCompleted()
        {
            // While the double-click wait is running, the tick handler does the refresh instead.
            if (!doubleClickWaitTimer.IsEnabled)
            {
                ViewCollection.Refresh();
                if (CollectionUpdate != null)
                {
                    CollectionUpdate(this, new EventArgs());
                }
            }
        }
        #endregion
    }
}
