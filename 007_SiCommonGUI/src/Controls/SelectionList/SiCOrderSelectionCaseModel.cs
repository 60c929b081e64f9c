/*
 * Backs the case list of an order selection screen. It keeps case view models in Items and exposes
 * a sorted view, a selected-only view, per-case jaw thumbnails and preview flags. WPF routed
 * commands from data grids, buttons and text boxes become selection-list messages sent through
 * SiCSelectionListManager. The base list class passes incoming case info through CreateItemModel,
 * GetItemModel and the OnItem hooks, which call SelectItem to keep one case current;
 * ListUpdateStarted and ListUpdateCompleted bracket each list update. Name editing is a small
 * state machine over IsEditing, _currentEditCase and _editCasename: Edit starts it, typed text is
 * sent after a pause, and Save, Cancel, Return, Escape, deselection or clearing end it.
 */
using VelleVan.Consts;
using FenraNo;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.SelectionList;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.Windows;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCOrderSelectionCaseModel : SiCSelectionListModel<SiSCaseInfo>, SiIMonolithicList
    {
        #region Timer
        /// <summary>
        /// One-shot 300 ms timer created for each double tap; null when no tap is pending, and
        /// ListUpdateStarted stops, disposes and clears it.
        /// </summary>
        private System.Timers.Timer _doubleTapDelay;
        /// <summary>
        /// Shallow copy of the case taken when editing starts; DoCancelEdit resends its name and
        /// type to restore the case, and every path that ends editing sets it back to null.
        /// </summary>
        private SiCCaseViewModel _currentEditCase;
        /// <summary>
        /// Latest text typed into the name box while editing; null means no name to send, and the
        /// senders then put the ignore template from SiSStringTemplates in place of a name.
        /// </summary>
        private string _editCasename;
        /// <summary>
        /// Quiet time after the last keystroke before the typed name is sent: each change restarts
        /// the timer, so eight quick keystrokes produce one message 350 ms after the last key.
        /// </summary>
        private const int SendDelayMs = 350;
        /// <summary>
        /// Delay between flushing or cancelling on Return or Escape and the save run by
        /// DoSaveCaseOnReturn, so the save goes out after the text or cancel message.
        /// </summary>
        private const int SaveDelayMs = 50;
        private DispatcherTimer _timerSendData;
        private DispatcherTimer _timerSaveData;
        /// <summary>
        /// Runs for the system double-click time after a single click selects a case; while it is
        /// enabled ListUpdateCompleted skips CaseView.Refresh so a second click can still land on
        /// the same row.
        /// </summary>
        private DispatcherTimer doubleClickWaitTimer;
        #endregion

        #region Command

        /// <summary>
        /// Commands are exposed through read-only properties for binding; their handlers are
        /// attached as class bindings in the constructor, so they act for every control of the
        /// registered type, not for one element.
        /// </summary>
        private readonly RoutedUICommand caseSelectionCommand = new RoutedUICommand("Selection of a Case", "CaseSelectionCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseSelectionCommand
        {
            get { return caseSelectionCommand; }
        }

        private readonly RoutedUICommand caseDoubleClickCommand = new RoutedUICommand("DoubleClick of a Case", "CaseDoubleClickCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseDoubleClickCommand
        {
            get { return caseDoubleClickCommand; }
        }

        private readonly RoutedUICommand caseOpenCommand = new RoutedUICommand("Open a Case", "CaseOpenCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseOpenCommand
        {
            get { return caseOpenCommand; }
        }

        private readonly RoutedUICommand caseEditCommand = new RoutedUICommand("Edit a Case", "CaseEditCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseEditCommand
        {
            get { return caseEditCommand; }
        }

        private readonly RoutedUICommand caseDeleteCommand = new RoutedUICommand("Delete a Case", "CaseDeleteCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseDeleteCommand
        {
            get { return caseDeleteCommand; }
        }

        private readonly RoutedUICommand caseSaveCommand = new RoutedUICommand("Save Edit", "CaseSaveCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseSaveCommand
        {
            get { return caseSaveCommand; }
        }

        private readonly RoutedUICommand caseExportCommand = new RoutedUICommand("Export Case", "CaseExportCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseExportCommand
        {
            get { return caseExportCommand; }
        }

        private readonly RoutedUICommand cancelEditCommand = new RoutedUICommand("Cancel Edit", "CancelEditCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CancelEditCommand
        {
            get { return cancelEditCommand; }
        }

        private readonly RoutedUICommand beginEditCommand = new RoutedUICommand("Begin Edit", "BeginEditCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand BeginEditCommand
        {
            get { return beginEditCommand; }
        }

        private readonly RoutedUICommand textChangedCommand = new RoutedUICommand("Text Changed", "TextChangedCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand TextChangedCommand
        {
            get { return textChangedCommand; }
        }

        private readonly RoutedUICommand caseUnlockCommand = new RoutedUICommand("Unlock a Case", "CaseUnlockCommand", typeof(SiCOrderSelectionCaseModel));

        public RoutedUICommand CaseUnlockCommand
        {
            get { return caseUnlockCommand; }
        }

        /// <summary>
        /// Unlike the other commands, this one names the control class as owner type rather than
        /// this model.
        /// </summary>
        private readonly RoutedUICommand _doubleTapCommand = new RoutedUICommand("DoubleTapCommand", "DoubleTapCommand", typeof(SiCOrderSelectionCaseControl));

        public RoutedUICommand DoubleTapCommand
        {
            get { return _doubleTapCommand; }
        }

        #endregion

        #region ModelDaten

        /// <summary>
        /// Jaw images for the selected case; UpdateThumbs sets UpperJaw and LowerJaw from the
        /// cached thumbnails of the case whose IsSelected is true, and OnItemsCleared resets all
        /// four to null.
        /// </summary>
        private ImageSource _upperJaw;
        public ImageSource UpperJaw
        {
            get { return _upperJaw; }
            set
            {
                _upperJaw = value;
                OnPropertyChanged("UpperJaw");
            }
        }

        private ImageSource _toothBurUpperJaw;
        public ImageSource ToothBurUpperJaw
        {
            get { return _toothBurUpperJaw; }
            set
            {
                _toothBurUpperJaw = value;
                OnPropertyChanged("ToothBurUpperJaw");
            }
        }

        private ImageSource _lowerJaw;
        public ImageSource LowerJaw
        {
            get { return _lowerJaw; }
            set
            {
                _lowerJaw = value;
                OnPropertyChanged("LowerJaw");
            }
        }

        private ImageSource _toothBurLowerJaw;
        public ImageSource ToothBurLowerJaw
        {
            get { return _toothBurLowerJaw; }
            set
            {
                _toothBurLowerJaw = value;
                OnPropertyChanged("ToothBurLowerJaw");
            }
        }

        private SiCCaseViewModel _selectedCase;
        /// <summary>
        /// The case every command works on; SelectItem sets it from incoming selection info and
        /// clears it when that case is deselected or removed. The Do handlers of Open, Edit,
        /// Delete, Save and DoubleClick read it unchecked, and their CanExecute handlers require it
        /// to be non-null.
        /// </summary>
        public SiCCaseViewModel SelectedCase
        {
            get { return _selectedCase; }
            set
            {
                _selectedCase = value;
                OnPropertyChanged("SelectedCase");
            }
        }

        private bool _isEditing;
        /// <summary>
        /// True while a case name is being edited; it blocks case selection and double clicks
        /// through their CanExecute handlers and suppresses the view refresh in
        /// ListUpdateCompleted.
        /// </summary>
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                _isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        private bool _isCasePreview;
        /// <summary>
        /// SelectItem sets the three preview flags from the case type so exactly one is true;
        /// ListUpdateCompleted falls back to the case preview when nothing is selected, which is
        /// also the starting state.
        /// </summary>
        public bool IsCasePreview
        {
            get { return _isCasePreview; }
            set
            {
                _isCasePreview = value;
                OnPropertyChanged("IsCasePreview");
            }
        }

        private bool _isVideoPreview;
        public bool IsVideoPreview
        {
            get { return _isVideoPreview; }
            set
            {
                _isVideoPreview = value;
                OnPropertyChanged("IsVideoPreview");
            }
        }

        private bool _isPicturePreview;
        public bool IsPicturePreview
        {
            get { return _isPicturePreview; }
            set
            {
                _isPicturePreview = value;
                OnPropertyChanged("IsPicturePreview");
            }
        }

        // Visibility of the ScanDate and MediaType depending on MelamineMode
        private bool _showScanDate;
        public bool ShowScanDate
        {
            get { return _showScanDate; }
            set
            {
                _showScanDate = value;
                OnPropertyChanged("ShowScanDate");
            }
        }

        private bool _showMediaType;
        public bool ShowMediaType
        {
            get { return _showMediaType; }
            set
            {
                _showMediaType = value;
                OnPropertyChanged("ShowMediaType");
            }
        }

        // Visibility of the Casename
        private bool _showCaseName;
        public bool ShowCaseName
        {
            get { return _showCaseName; }
            set
            {
                _showCaseName = value;
                OnPropertyChanged("ShowCaseName");
            }
        }

        private int _numberOfCases;
        /// <summary>
        /// Set from Items.Count at the end of each list update and reset to 0 when the list is
        /// cleared.
        /// </summary>
        public int  NumberOfCases
        {
            get
            {
                return _numberOfCases;
            }
            set
            {
                _numberOfCases = value;
                OnPropertyChanged("NumberOfCases");
            }
        }

        // DependencyProperty to set the OrderSelectionView. They have to be set from outside.
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Aktiver ViewMode der OrderSelection")]
        public SiEOrderSelectionViewMode CurrentOrderSelectionViewMode
        {
            get
            {
                return (SiEOrderSelectionViewMode)GetValue(CurrentOrderSelectionViewModeProperty);
            }
            set
            {
                SetValue(CurrentOrderSelectionViewModeProperty, value);
            }
        }

        /// <summary>
        /// DependencyProperty CurrentOrderSelectionViewModeProperty registration
        /// </summary>
        public static readonly DependencyProperty CurrentOrderSelectionViewModeProperty =
            DependencyProperty.Register(
                "CurrentOrderSelectionViewMode", 
                typeof(SiEOrderSelectionViewMode), 
                typeof(SiCOrderSelectionCaseModel),
                new FrameworkPropertyMetadata(
                SiEOrderSelectionViewMode.Undefined, //The default value for this property
                CurrentOrderSelectionViewModePropertyChanged,
                CurrentOrderSelectionViewModeCoerceValue));

        /// <summary>
        /// Handles changes to the CurrentOrderSelectionMode property.
        /// Changes the OrderSelectionView
        /// </summary>
        private static void CurrentOrderSelectionViewModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Maps the view mode to the three column flags: inLabMode shows scan date and name,
            // CERECOrthoMode shows only the scan date, and CERECMode, Undefined or any other value
            // shows media type and name. A sender that is not this model is ignored.
            SiCOrderSelectionCaseModel model = sender as SiCOrderSelectionCaseModel;
            if (model != null && args.NewValue != null)
            {
                switch ((SiEOrderSelectionViewMode)args.NewValue)
                {
                    case SiEOrderSelectionViewMode.inLabMode: // Melamine InLab; MediaType and CaseType not visible, ScanDate visible
                        model.ShowMediaType = false;
                        model.ShowScanDate = true;
                        model.ShowCaseName = true;
                        break;

                    case SiEOrderSelectionViewMode.CERECOrthoMode: // Melamine Ortho; MediaType not visible ,CaseType and ScanDate visible but not valid
                        model.ShowMediaType = false;
                        model.ShowScanDate = true;
                        // Casename not visible on CERECOrtho
                        model.ShowCaseName = false;
                        break;

                    case SiEOrderSelectionViewMode.CERECMode: // Melamine CERECMode; CaseType and ScanDate not visible, MediaType visible
                    default: // default handling like before
                        model.ShowMediaType = true;
                        model.ShowScanDate = false;
                        model.ShowCaseName = true;
                        break;
                }                
            }
        }

        /// <summary>
        /// Handles coercion updates to the Current property.
        /// </summary>
        private static object CurrentOrderSelectionViewModeCoerceValue(DependencyObject sender, object baseValue)
        {
            // Coercion passes the value through unchanged.
            return baseValue;
        }

        private readonly ListCollectionView _caseView;
        /// <summary>
        /// All items sorted by Casename ascending; it is refreshed only where ListUpdateCompleted
        /// or OnItemsCleared call Refresh.
        /// </summary>
        public ListCollectionView CaseView
        {
            get { return _caseView; }
        }

        private readonly ListCollectionView _selectedCaseView;
        /// <summary>
        /// The same items filtered to the selected ones; live filtering on IsSelected re-evaluates
        /// an item when its IsSelected changes, without a Refresh.
        /// </summary>
        public ListCollectionView SelectedCaseView
        {
            get { return _selectedCaseView; }
        }

        /// <summary>
        /// Filter for SelectedCaseView; keeps an item when its IsSelected is true.
        /// </summary>
        private bool CaseFilter(object item)
        {
            SiCCaseViewModel model = item as SiCCaseViewModel;
            return model.IsSelected;
        }

        /// <summary>
        /// Thumbnail cache keyed by case ID; UpdateThumbs drops entries of cases no longer in Items
        /// and reloads an image only when its GUID changes.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, CaseThumbnails> caseThumbnailsList = new System.Collections.Generic.Dictionary<string, CaseThumbnails>();

        #endregion


        #region Constructor
        public SiCOrderSelectionCaseModel()
        {
            //Bind your commands to OrderSelection DataGrids
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(CaseSelectionCommand, DoCaseSelectionCommand, CanDoCaseSelectionCommand));
            // The handlers receive the raising control as sender, which is why the selection and
            // unlock handlers check for the grid named CaseInfoDataGrid.
            CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(CaseDoubleClickCommand, DoCaseDoubleClickCommand, CanDoCaseDoubleClickCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Control), new CommandBinding(CaseOpenCommand, DoCaseOpenCommand, CanDoCaseOpenCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CaseEditCommand, DoCaseEditCommand, CanDoCaseEditCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CaseDeleteCommand, DoCaseDeleteCommand, CanDoCaseDeleteCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CaseSaveCommand, DoCaseSaveCommand, CanDoCaseSaveCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CancelEditCommand, DoCancelEditCommand, CanDoCancelEditCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CaseExportCommand, DoCaseExportCommand, CanDoCaseExportCommand));
            CommandManager.RegisterClassCommandBinding(typeof(TextBox), new CommandBinding(TextChangedCommand, DoTextChangedCommand, CanDoTextChangedCommand));
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CaseUnlockCommand, DoCaseUnlockCommand, CanDoCaseUnlockCommand));
            CommandManager.RegisterClassCommandBinding(typeof(UIElement), new CommandBinding(DoubleTapCommand, DoDoubleTapCommand, CanDoDoubleTapCommand));

            // Hidden until the first item arrives in OnItemAdded; OnItemsCleared hides it again.
            IsVisible = false;

            // Both views wrap the same Items collection, so they share their items and differ only
            // in sorting and filtering.
            _caseView = new ListCollectionView(Items);
            _caseView.SortDescriptions.Add(new SortDescription("Casename", ListSortDirection.Ascending));

            _selectedCaseView = new ListCollectionView(Items);
            _selectedCaseView.Filter = CaseFilter;
            _selectedCaseView.LiveFilteringProperties.Add("IsSelected");
            _selectedCaseView.IsLiveFiltering = true;

            // Backing fields are set directly, so no change notification fires during
            // construction.
            _isCasePreview = true;
            _isPicturePreview = false;
            _isVideoPreview = false;

            // The interval is set on each selection in DoCaseSelectionCommand; the Tick handler
            // stops the timer and unsubscribes itself.
            doubleClickWaitTimer = new DispatcherTimer();
            doubleClickWaitTimer.Tick += new EventHandler(doubleClickWaitTimer_Tick);
        }
        #endregion

        #region Logik

        #region GUI Befehle (EventHandling)
        /// <summary>
        /// Only text from a box whose command parameter is "Casename" counts, and only while
        /// editing; each change stores the text and restarts the send timer, so the name goes out
        /// once typing pauses.
        /// </summary>
        private void DoTextChangedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsEditing && e.Parameter.Equals("Casename"))
            {
                TextBox s = sender as TextBox;
                if (s != null)
                {
                    _editCasename = s.Text;
                    StartSendTimer();
                }
            }
        }

        /// <summary>
        /// Always executable so every text change reaches the handler, which checks IsEditing
        /// itself.
        /// </summary>
        private void CanDoTextChangedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Creates the send timer on first use, on this object's dispatcher at Send priority, and
        /// restarts it on later calls; Stop followed by Start resets the full 350 ms, giving a
        /// trailing debounce.
        /// </summary>
        private void StartSendTimer()
        {
            if (_timerSendData != null)
            {
                _timerSendData.Stop();
            }
            else
            {
                _timerSendData = new DispatcherTimer(DispatcherPriority.Send, Dispatcher);
                _timerSendData.Interval = TimeSpan.FromMilliseconds(SendDelayMs);
                _timerSendData.Tick += TimerElapsed;
            }
            _timerSendData.Start();
        }

        /// <summary>
        /// Stops pending send and save ticks so no typed name goes out after the cancel. Then it
        /// sends a Modified message with the name and type from the copy taken when editing began,
        /// which puts the pre-edit name back, and leaves edit mode. Expects _currentEditCase set by
        /// DoCaseEditCommand or ListUpdateCompleted.
        /// </summary>
        private void DoCancelEdit()
        {
            if (_timerSendData != null && _timerSendData.IsEnabled)
            {
                _timerSendData.Stop();
            }
            if (_timerSaveData != null && _timerSaveData.IsEnabled)
            {
                _timerSaveData.Stop();
            }

            SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
            msgData.isSelected = true;
            msgData.m_sCaseID = _currentEditCase.CaseID;
            SiSCaseInfo caseInfo = new SiSCaseInfo();
            caseInfo.eMsgAction = SiEMessageAction.Modified;
            caseInfo.m_sCaseID = _currentEditCase.CaseID;
            caseInfo.m_sCasename = _currentEditCase.Casename;

            // Added fixing for Case renaming function not completed as expected
            caseInfo.m_eCaseInfoType = _currentEditCase.CaseInfoType;

            msgData.m_CaseInfo = caseInfo;
            msgData.selectionClickType = SiESelectionClickType.SingleClick;
            msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

            SiCSelectionListManager.Instance.Send(msgData);

            // Same reset as in save, SelectItem and OnItemsCleared: clear the edit state and
            // re-enable the customer and group rows that were disabled when editing began.
            _currentEditCase = null;
            _editCasename = null;
            IsEditing = false;
            SiCOrderSelection.Instance.EnableCustomerDataGridRows = true;
            SiCOrderSelection.Instance.EnableGroupDataGridRows = true;
        }

        // send text changes with interval so the backend doesn't get flooded with messages
        private void TimerElapsed(object sender, EventArgs e)
        {
            SendTextChanged();
        }

        /// <summary>
        /// Stops the send timer so one burst of typing yields one message, then sends the current
        /// name for SelectedCase. With no typed name the ignore template is sent instead. Called
        /// from the timer tick and directly from OnReturnPressed, where it flushes the text before
        /// the delayed save.
        /// </summary>
        private void SendTextChanged()
        {
            if (_timerSendData != null)
            {
                _timerSendData.Stop();
            }

            SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
            msgData.isSelected = true;
            msgData.m_sCaseID = SelectedCase.CaseID;
            SiSCaseInfo caseInfo = new SiSCaseInfo();
            caseInfo.eMsgAction = SiEMessageAction.Modified;
            caseInfo.m_sCaseID = SelectedCase.CaseID;
            caseInfo.m_sCasename = _editCasename == null ? SiSStringTemplates.GetIgnore() : _editCasename;

            // Added fixing for Case renaming function not completed as expected
            caseInfo.m_eCaseInfoType = SelectedCase.CaseInfoType;

            msgData.m_CaseInfo = caseInfo;
            // The content matches the save message; only the click type differs, Edit here and
            // Save in DoCaseSaveCommand.
            msgData.selectionClickType = SiESelectionClickType.Edit;
            msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

            SiCSelectionListManager.Instance.Send(msgData);
        }

        /// <summary>
        /// Reacts only to the grid named CaseInfoDataGrid, since the class binding fires for every
        /// DataGrid, and sends nothing when the already selected case is clicked. Otherwise it
        /// starts the double-click wait timer before sending the SingleClick message, so a list
        /// update arriving within the double-click time skips its view refresh.
        /// </summary>
        private void DoCaseSelectionCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            if (dataGrid == null || dataGrid.Name != "CaseInfoDataGrid")
            {
                return;
            }

            SiCCaseViewModel caseViewModel = (SiCCaseViewModel) dataGrid.SelectedItem;

            if (caseViewModel != null && caseViewModel != SelectedCase)
            {
                SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
                msgData.isSelected = true;
                msgData.m_sCaseID = caseViewModel.CaseID;
                msgData.selectionClickType = SiESelectionClickType.SingleClick;
                msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

                doubleClickWaitTimer.Tick += new EventHandler(doubleClickWaitTimer_Tick);
                // The interval is the Windows double-click time in milliseconds from
                // SystemInformation; at 500 ms, for example, the refresh is held back for half a
                // second after the click.
                doubleClickWaitTimer.Interval = new TimeSpan(0, 0, 0, 0, System.Windows.Forms.SystemInformation.DoubleClickTime);
                doubleClickWaitTimer.Start();

                SiCSelectionListManager.Instance.Send(msgData);
            }
        }

        private void CanDoCaseSelectionCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // with inLab-Info: can't change CaseSelection if also new Case with name "Unknown_" is shown
            e.CanExecute = !IsEditing;
        }

        /// <summary>
        /// Sends a DoubleClick message for SelectedCase. It is also reached from DoDoubleTap after
        /// the tap delay, with the timer as sender and no event args.
        /// </summary>
        private void DoCaseDoubleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
            msgData.isSelected = true;
            msgData.m_sCaseID = SelectedCase.CaseID;
            msgData.selectionClickType = SiESelectionClickType.DoubleClick;
            msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

            SiCSelectionListManager.Instance.Send(msgData);
        }

        private void CanDoCaseDoubleClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // with inLab-Info: can't start a procedure if also new Case with name "Unknown_" is shown 
            e.CanExecute = IsDoubleClickExecutable();
        }

         /// <summary>
         /// Shared by the double-click and double-tap CanExecute handlers: no procedure starts
         /// while editing or with no selected case.
         /// </summary>
         private bool IsDoubleClickExecutable()
        {
            return !IsEditing && (SelectedCase != null);
        }
        
        /// <summary>
        /// Routed entry point; the parameterless overload is also called from OnReturnPressed when
        /// not editing.
        /// </summary>
        private void DoCaseOpenCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DoCaseOpenCommand();
        }

        /// <summary>
        /// Unlike the double-click message, this one carries a case info with ID and name, although
        /// it is still sent as a DoubleClick.
        /// </summary>
        private void DoCaseOpenCommand()
        {
            SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
            msgData.isSelected = true;
            msgData.m_sCaseID = SelectedCase.CaseID;
            SiSCaseInfo caseInfo = new SiSCaseInfo();
            caseInfo.m_sCaseID = SelectedCase.CaseID;
            caseInfo.m_sCasename = SelectedCase.Casename;
            msgData.m_CaseInfo = caseInfo;
            msgData.selectionClickType = SiESelectionClickType.DoubleClick;
            msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

            SiCSelectionListManager.Instance.Send(msgData);
        }

        /// <summary>
        /// Open, delete and export all require case rows enabled by SiCOrderSelection and a
        /// selected case.
        /// </summary>
        private void CanDoCaseOpenCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCOrderSelection.Instance.EnableCaseDataGridRows && SelectedCase != null;
        }

        /// <summary>
        /// Takes a shallow copy of the selected case before anything changes, so DoCancelEdit can
        /// send the old name back. It then sends an Edit message and seeds _editCasename with the
        /// current name, so an unchanged save resends that name. Finally it enters edit mode and
        /// disables the customer and group rows.
        /// </summary>
        private void DoCaseEditCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _currentEditCase = SelectedCase.ShallowCopy();

            SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
            SiSCaseInfo caseInfo = new SiSCaseInfo();
            caseInfo.m_sCaseID = _currentEditCase.CaseID;
            caseInfo.m_sCasename = _currentEditCase.Casename;
            msgData.m_CaseInfo = caseInfo;
            msgData.selectionClickType = SiESelectionClickType.Edit;
            msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

            SiCSelectionListManager.Instance.Send(msgData);

            _editCasename = _currentEditCase.Casename;

            IsEditing = true;
            SiCOrderSelection.Instance.EnableCustomerDataGridRows = false;
            SiCOrderSelection.Instance.EnableGroupDataGridRows = false;
        }

        private void CanDoCaseEditCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Editing is refused while SiCOrderSelection reports a customer or case edit already
            // in progress.
            e.CanExecute = SiCOrderSelection.Instance.EnableCaseDataGridRows && !SiCOrderSelection.Instance.IsCustomerOrCaseEditing() && SelectedCase != null;
        }

        /// <summary>
        /// Shows a yes/no box on the main window and reads the answer from msgBoxData after Show
        /// returns; a Remove message is sent only on Yes. The light icon variant is chosen for the
        /// black color scheme combined with the protective-wear control style.
        /// </summary>
        private void DoCaseDeleteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SiSMessageBoxData msgBoxData = new SiSMessageBoxData();
            bool blackProtectiveWear = SiCThemeSettings.CurrentColorScheme == EColorSchemes.Black &&
                                       SiCThemeSettings.CurrentControlStyle == EControlStyle.ProtectiveWear;
            msgBoxData.eType = blackProtectiveWear ? EMessageBoxType.YesNoWithIconLight : EMessageBoxType.YesNoWithIcon;
            // A null translation falls back to an empty message text.
            msgBoxData.sText = SiCLanguageManager.TranslateString("IDS_DeleteCaseMsg", "") ?? string.Empty;
            SiCMessageBoxWindow.Show(Application.Current.MainWindow, msgBoxData, IntPtr.Zero);

            if (msgBoxData.eResult == EMessageBoxResult.Yes)
            {
                SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
                msgData.isSelected = true;
                msgData.m_sCaseID = SelectedCase.CaseID;
                SiSCaseInfo caseInfo = new SiSCaseInfo();
                caseInfo.eMsgAction = SiEMessageAction.Remove;
                caseInfo.m_sCaseID = SelectedCase.CaseID;
                caseInfo.m_sCasename = SelectedCase.Casename;

                // Added fixing for Case renaming function not completed as expected
                caseInfo.m_eCaseInfoType = SelectedCase.CaseInfoType;

                msgData.m_CaseInfo = caseInfo;
                msgData.selectionClickType = SiESelectionClickType.Delete;
                msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

                SiCSelectionListManager.Instance.Send(msgData);
            }
        }

        private void CanDoCaseDeleteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCOrderSelection.Instance.EnableCaseDataGridRows && SelectedCase != null;
        }

        private void DoCaseSaveCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DoCaseSaveCommand();
        }

        /// <summary>
        /// Stops pending send and save ticks, sends the edited name as a Save click for
        /// SelectedCase and leaves edit mode. The ignore template replaces the name when none was
        /// typed. DoSaveCaseOnReturn calls this after Return or Escape.
        /// </summary>
        private void DoCaseSaveCommand()
        {
            if (_timerSendData != null && _timerSendData.IsEnabled)
            {
                _timerSendData.Stop();
            }
            if (_timerSaveData != null && _timerSaveData.IsEnabled)
            {
                 _timerSaveData.Stop();
            }

            SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
            msgData.isSelected = true;
            msgData.m_sCaseID = SelectedCase.CaseID;
            SiSCaseInfo caseInfo = new SiSCaseInfo();
            caseInfo.eMsgAction = SiEMessageAction.Modified;
            caseInfo.m_sCaseID = SelectedCase.CaseID;
            caseInfo.m_sCasename = _editCasename == null ? SiSStringTemplates.GetIgnore() : _editCasename;

            // Added fixing for Case renaming function not completed as expected
            caseInfo.m_eCaseInfoType = SelectedCase.CaseInfoType;

            msgData.m_CaseInfo = caseInfo;
            msgData.selectionClickType = SiESelectionClickType.Save;
            msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

            SiCSelectionListManager.Instance.Send(msgData);

            _currentEditCase = null;
            _editCasename = null;
            IsEditing = false;
            SiCOrderSelection.Instance.EnableCustomerDataGridRows = true;
            SiCOrderSelection.Instance.EnableGroupDataGridRows = true;

            // A case ID equal to this literal marks a save-as. It is logged with the selected
            // customer's Uuid, which appears empty when the customer model or the customer is
            // null.
            if (caseInfo.m_sCaseID == "NEW SAVE AS CASE")
            {
                var patientId = SiCOrderSelection.Instance.CustomerModel?.SelectedCustomer?.Uuid;
                SiCLogger.LogWithLoggerName(SiELogLevel.Info, SiCLogger.ProductLoggerName, $"'Save as': Case {caseInfo.m_sCasename} saved under patient: {patientId}");
            }
        }

        private void CanDoCaseSaveCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save needs a selected case that reports no error.
            e.CanExecute = SelectedCase != null ? !SelectedCase.HasError : false;
        }

        private void DoCancelEditCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DoCancelEdit();
        }

        private void CanDoCancelEditCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Sends an Export click with the ID, name and type of the selected case, and does nothing
        /// when no case is selected.
        /// </summary>
        private void DoCaseExportCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (SelectedCase != null)
            {
                SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
                msgData.isSelected = true;
                SiSCaseInfo caseInfo = new SiSCaseInfo();
                caseInfo.m_sCaseID = SelectedCase.CaseID;
                caseInfo.m_sCasename = SelectedCase.Casename;
                caseInfo.m_eCaseInfoType = SelectedCase.CaseInfoType;
                msgData.m_CaseInfo = caseInfo;
                msgData.m_sCaseID = SelectedCase.CaseID;
                msgData.selectionClickType = SiESelectionClickType.Export;
                msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

                SiCSelectionListManager.Instance.Send(msgData);
            }
        }

        private void CanDoCaseExportCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCOrderSelection.Instance.EnableCaseDataGridRows && SelectedCase != null;
        }

        /// <summary>
        /// A sender that is not a grid falls back to SelectedCase, and the grid named
        /// CaseInfoDataGrid supplies its selected item; any other grid returns at once. Unlock is
        /// sent only when that item is the current SelectedCase. For example, a button sender with
        /// a selected case sends Unlock for that case.
        /// </summary>
        private void DoCaseUnlockCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid != null && dataGrid.Name != "CaseInfoDataGrid")
            {
                return;
            }

            SiCCaseViewModel caseViewModel = dataGrid != null ? dataGrid.SelectedItem as SiCCaseViewModel : SelectedCase;

            if (caseViewModel != null && caseViewModel == SelectedCase)
            {
                SiSMessageWFASelectionListData msgData = new SiSMessageWFASelectionListData();
                msgData.isSelected = true;
                msgData.m_sCaseID = caseViewModel.CaseID;
                msgData.selectionClickType = SiESelectionClickType.Unlock;
                msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Case);

                SiCSelectionListManager.Instance.Send(msgData);
            }
        }

        private void CanDoCaseUnlockCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The double tap is delayed 300 ms. A list update starting within that time cancels it in
        /// ListUpdateStarted. A second double tap within 300 ms stops and replaces the first
        /// timer.
        /// </summary>
        private void DoDoubleTapCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Disposing the previous timer before creating a new one leaves at most one tap
            // pending.
            if (_doubleTapDelay != null)
            {
                _doubleTapDelay.Stop();
                _doubleTapDelay.Dispose();
            }
            _doubleTapDelay = new System.Timers.Timer(300);
            // With AutoReset false the timer fires once; DoDoubleTap then disposes it and clears
            // the field.
            _doubleTapDelay.AutoReset = false;
            _doubleTapDelay.Elapsed += DoDoubleTap;
            _doubleTapDelay.Start();
        }

        /// <summary>
        /// Same rule as double click: not while editing and only with a selected case.
        /// </summary>
        private void CanDoDoubleTapCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            CanDoCaseDoubleClickCommand(sender, e);
        }

        /// <summary>
        /// Elapsed handler of the tap timer; it sends the double click, then drops the timer so the
        /// next tap starts fresh.
        /// </summary>
        private void DoDoubleTap(object sender, System.Timers.ElapsedEventArgs e)
        {
            DoCaseDoubleClickCommand(sender, null);
            _doubleTapDelay.Dispose();
            _doubleTapDelay = null;
        }

        #endregion

        /// <summary>
        /// Keeps at most one case current. With selected true it makes the matching case current
        /// and sets the preview flags from its type: Video gives the video preview, InspectionImage
        /// the picture preview, anything else the case preview. The ID must then be in Items, since
        /// the found case is used at once. With false it acts only on the current case, ending any
        /// edit and clearing SelectedCase.
        /// </summary>
        private void SelectItem(string caseID, bool selected)
        {
            if (selected)
            {
                //Clear all other selections
                foreach (SiCCaseViewModel model in Items)
                {
                    // The case with the given ID keeps its own IsSelected; this loop only clears
                    // the others.
                    if (!model.CaseID.Equals(caseID))
                    {
                        model.IsSelected = false;
                    }
                }

                SelectedCase = GetCaseViewModelByID(caseID);
                IsCasePreview = SelectedCase.CaseInfoType != SiECaseInfoType.Video && SelectedCase.CaseInfoType != SiECaseInfoType.InspectionImage;
                IsPicturePreview = SelectedCase.CaseInfoType == SiECaseInfoType.InspectionImage;
                IsVideoPreview = SelectedCase.CaseInfoType == SiECaseInfoType.Video;
            }
            else if (SelectedCase != null && SelectedCase.CaseID == caseID) //Remove the selection on the current selected case
            {
                // Losing the selection ends editing without sending anything, unlike Cancel or
                // Save.
                if (IsEditing)
                {
                    _currentEditCase = null;
                    _editCasename = null;
                    IsEditing = false;
                    SiCOrderSelection.Instance.EnableCustomerDataGridRows = true;
                    SiCOrderSelection.Instance.EnableGroupDataGridRows = true;
                }

                SelectedCase = null;
            }
        }

        /// <summary>
        /// Updates the thumbnails of all cases
        /// </summary>
        private void UpdateThumbs()
        {
            // Deletes all entries of the dictionary which aren't contained in caseModelCol
            var keysToDelete = new System.Collections.Generic.List<string>();
            // Keys to remove are collected first and removed afterwards, because a Dictionary
            // cannot be changed while its keys are being enumerated.
            foreach (var caseID in caseThumbnailsList.Keys)
            {
                bool keyRemaining =
                    Items.OfType<SiCCaseViewModel>().Any(item => item.CaseID == caseID);
                if (!keyRemaining)
                {
                    keysToDelete.Add(caseID);
                }
            }

            foreach (var key in keysToDelete)
            {
                caseThumbnailsList.Remove(key);
            }

            // Check if the case/thumbnails exists in our case list and add it if not
            foreach (SiCCaseViewModel caseModel in Items)
            {
                // Check if the case/thumbnails exists in our case list and add it if not
                CaseThumbnails caseThumbs;
                // New entries start with empty GUIDs and no images, so both jaw checks below load
                // images for them.
                if (!caseThumbnailsList.ContainsKey(caseModel.CaseID))
                {
                    // Adds it to the caseThumbnailsList
                    caseThumbs = new CaseThumbnails() { CaseId = caseModel.CaseID, LowerJawGUID=string.Empty, UpperJawGUID=string.Empty};
                    caseThumbnailsList.Add(caseModel.CaseID, caseThumbs);
                }
                else
                {
                    caseThumbs = caseThumbnailsList[caseModel.CaseID];
                }

                // Check if the model has a different / no UpperJaw thumb
                if (caseThumbs.UpperJaw == null || !caseThumbs.UpperJawGUID.Equals(caseModel.GUID_UpperJaw))
                {
                    // An image is fetched only when none is cached or the GUID differs; for
                    // example, a case whose upper GUID is unchanged keeps its brush, and only a
                    // changed lower GUID loads a new image.
                    caseThumbs.UpperJawGUID = caseModel.GUID_UpperJaw;
                    caseThumbs.UpperJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(caseModel.GUID_UpperJaw);
                }

                // Check if the model has a different / no LowerJaw thumb
                if (caseThumbs.LowerJaw == null || !caseThumbs.LowerJawGUID.Equals(caseModel.GUID_LowerJaw))
                {
                    caseThumbs.LowerJawGUID = caseModel.GUID_LowerJaw;
                    caseThumbs.LowerJaw = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(caseModel.GUID_LowerJaw);
                }

                // Set the Jaws if the case is selected
                if (caseModel.IsSelected)
                {
                    // The jaw images follow the case flagged IsSelected; when none is flagged they
                    // keep their previous values.
                    UpperJaw = caseThumbs.UpperJaw;
                    LowerJaw = caseThumbs.LowerJaw;
                }
            }
        }

        /// <summary>
        /// Looks up an image resource whose key is IDI_ followed by the enum value's name.
        /// </summary>
        private ImageSource GetImageSource(SiEToothBurStatus mode)
        {
            return SiCResourceHelper.FindImageSource(string.Format("IDI_{0}", mode));
        }

        /// <summary>
        /// Called after removals, clears and each completed list update.
        /// </summary>
        private void UpdateOrderSelection()
        {
            // Update the DataGrid Columns (Visible, Hidden) depending on the Case ViewMode (inLab, CERECCAM, SRO2, Kernel)
            SiCOrderSelection.Instance.SetListVisibility();
        }

        /// <summary>
        /// Returns an empty string for Undefined and MetaEmptySelectionList; any other value is
        /// translated with the key IDS_ plus the enum name.
        /// </summary>
        private string GetDesignModeText(EInterfaceRestorationDesignMode mode)
        {
            string modeText = String.Empty;

            if (mode != EInterfaceRestorationDesignMode.Undefined && mode != EInterfaceRestorationDesignMode.MetaEmptySelectionList)
            {
                modeText = SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", mode), "");
            }

            return modeText;
        }

        /// <summary>
        /// Same pattern as GetDesignModeText: RestorationType_Undefined gives empty text, and any
        /// other value gives the translation of IDS_ plus the enum name.
        /// </summary>
        private string GetTypeText(EInterfaceRestorationType mode)
        {
            string modeText = String.Empty;

            if (mode != EInterfaceRestorationType.RestorationType_Undefined)
            {
                modeText = SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", mode), "");
            }

            return modeText;
        }

        /// <summary>
        /// A non-zero tooth number is mapped through the active odontogram and turned into text.
        /// Zero stands for a whole jaw, named by translation for Upper or Lower, and any other jaw
        /// value gives an empty string.
        /// </summary>
        private string GetToothText(uint uiToothNumber, EInterfaceJaw eJaw)
        {
            string toothText = String.Empty;

            if (uiToothNumber != 0)
            {
                toothText = Convert.ToString(SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(uiToothNumber));
            }
            else
            {
                if (eJaw == EInterfaceJaw.Upper)
                {
                    toothText = SiCLanguageManager.TranslateString("IDS_UpperJaw", "");
                }
                else if (eJaw == EInterfaceJaw.Lower)
                {
                    toothText = SiCLanguageManager.TranslateString("IDS_LowerJaw", "");
                }
            }

            return toothText;
        }

        #endregion

        #region Helper-Methoden

        /// <summary>
        /// Linear search of Items for the first case with the ID; returns null when none matches.
        /// </summary>
        private SiCCaseViewModel GetCaseViewModelByID(string caseID)
        {
            return Items.Cast<SiCCaseViewModel>().FirstOrDefault(caseModel => (caseModel != null && caseModel.CaseID == caseID));
        }
        #endregion

        #region Überschriebene Elementfunktionen

        /// <summary>
        /// Returns a new, empty case view model; nothing from info is copied here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSCaseInfo info)
        {
            return new SiCCaseViewModel();
        }

        /// <summary>
        /// Finds the existing model by m_sCaseID; null when the case is not in the list yet.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSCaseInfo info)
        {
            return GetCaseViewModelByID(info.m_sCaseID);
        }

        /// <summary>
        /// Any added case makes the list visible. Selection changes only when the info carries an
        /// isSelected value, so a null value leaves the selection untouched.
        /// </summary>
        protected override void OnItemAdded(SiSCaseInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);

            IsVisible = true;

            if (info.isSelected.HasValue)
            {
                SelectItem(info.m_sCaseID, info.isSelected.Value);
            }
        }

        /// <summary>
        /// Same selection handling as OnItemAdded, without changing visibility.
        /// </summary>
        protected override void OnItemUpdated(SiSCaseInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);

            if (info.isSelected.HasValue)
            {
                SelectItem(info.m_sCaseID, info.isSelected.Value);
            }
        }

        /// <summary>
        /// A removed case is deselected through SelectItem, which ends editing if it was the
        /// current case.
        /// </summary>
        protected override void OnItemRemoved(SiSCaseInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemRemoved(info, itemModel);

            SelectItem(info.m_sCaseID, false);

            UpdateOrderSelection();
        }

        /// <summary>
        /// Resets all case state. It ends editing, clears the selection, hides the list and prunes
        /// the thumbnail cache against the now empty Items. It then refreshes the view, clears the
        /// jaw images and the count, and updates the grid columns.
        /// </summary>
        protected override void OnItemsCleared()
        {
            base.OnItemsCleared();

            if (IsEditing)
            {
                _currentEditCase = null;
                _editCasename = null;
                IsEditing = false;
                SiCOrderSelection.Instance.EnableCustomerDataGridRows = true;
                SiCOrderSelection.Instance.EnableGroupDataGridRows = true;
            }
            SelectedCase = null;
            IsVisible = false;

            UpdateThumbs();
            CaseView.Refresh();
            LowerJaw = null;
            UpperJaw = null;
            ToothBurUpperJaw = null;
            ToothBurLowerJaw = null;
            NumberOfCases = 0;

            UpdateOrderSelection();
        }

        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        /// <summary>
        /// While editing, sends the typed name at once and starts the 50 ms save timer, so the Save
        /// follows the text message; the timer is created on first use and restarted if already
        /// running. Outside editing, Return opens the selected case and does nothing when no case
        /// is selected.
        /// </summary>
        public void OnReturnPressed(object source, RoutedEventArgs args)
        {
            if (IsEditing)
            {
                if (_timerSaveData != null)
                {
                    _timerSaveData.Stop();
                }
                else
                {
                    _timerSaveData = new DispatcherTimer(DispatcherPriority.Send, Dispatcher);
                    _timerSaveData.Interval = TimeSpan.FromMilliseconds(SaveDelayMs);
                    _timerSaveData.Tick += DoSaveCaseOnReturn;
                }
                SendTextChanged();
                _timerSaveData.Start();
            }
            else if (SelectedCase != null)
            {
                DoCaseOpenCommand();
            }
        }
        /// <summary>
        /// Escape cancels the edit, then starts the same 50 ms save timer as Return, whose tick
        /// runs DoCaseSaveCommand when the selected case has no error. Other keys and arguments
        /// that are not key events are ignored.
        /// </summary>
        public void OnKeyUp(object source, RoutedEventArgs args)
        {
            if (args is KeyEventArgs keyArgs)
            {
                if (keyArgs.Key == Key.Escape)
                {
                    if (_timerSaveData != null)
                    {
                        _timerSaveData.Stop();
                    }
                    else
                    {
                        _timerSaveData = new DispatcherTimer(DispatcherPriority.Send, Dispatcher);
                        _timerSaveData.Interval = TimeSpan.FromMilliseconds(SaveDelayMs);
                        _timerSaveData.Tick += DoSaveCaseOnReturn;
                    }
                    // The cancel runs before Start, so the save-timer stop inside DoCancelEdit
                    // does not undo this start.
                    DoCancelEdit();
                    _timerSaveData.Start();
                }
            }
        }

        /// <summary>
        /// Tick handler of the save timer; stopping first makes it fire once, and the save is
        /// skipped when no case is selected or the case has an error.
        /// </summary>
        private void DoSaveCaseOnReturn(object sender, EventArgs e)
        {
            _timerSaveData.Stop();
            if (SelectedCase != null && !SelectedCase.HasError)
            {
                DoCaseSaveCommand();
            }
        }

        /// <summary>
        /// Ends the double-click wait, after which ListUpdateCompleted may refresh CaseView again;
        /// it also removes one subscription of itself.
        /// </summary>
        private void doubleClickWaitTimer_Tick(object sender, EventArgs e)
        {
            doubleClickWaitTimer.Stop();
            doubleClickWaitTimer.Tick -= new EventHandler(doubleClickWaitTimer_Tick);
        }
        #endregion


        #region SiIMonolithicList Members

        /// <summary>
        /// Cancels a pending double tap when a list update begins, so no double click is sent while
        /// the list is changing.
        /// </summary>
        public void ListUpdateStarted()
        {
            if (_doubleTapDelay != null)
            {
                _doubleTapDelay.Stop();
                _doubleTapDelay.Dispose();
                _doubleTapDelay = null;
            }
        }
        /// <summary>
        /// Runs after each list update. It refreshes thumbnails and columns, resets the previews
        /// when nothing is selected, and refreshes the sorted view unless that would disturb a
        /// click or an edit. It then starts any edit the backend requested through IsAutoEdit and
        /// updates NumberOfCases.
        /// </summary>
        public void ListUpdateCompleted()
        {
            UpdateThumbs();
            UpdateOrderSelection();

            if (SelectedCase == null)
            {
                IsCasePreview = true;
                IsPicturePreview = false;
                IsVideoPreview = false;
            }

            // To keep the keyboard focus during editing the refresh must be action free
            // The doubleClickWaitTimer suppresses a refresh during single clicks to make double click behaviour possible.
            // On doing that the CaseView.Refresh() at the end must not be called.
            if (!doubleClickWaitTimer.IsEnabled && !_isEditing && !CaseView.IsEditingItem)
            {
                CaseView.Refresh();
            }

            // At the moment we could have the editing mode of a Case started from the backend (IsAutoEdit == true).
            // Here we have to set all editing related variables and than push out the IsAutoEdit flag.
            if (!SiCOrderSelection.Instance.IsCustomerOrCaseEditing() && SelectedCase != null && SelectedCase.IsAutoEdit)
            {
                IsEditing = true;
                SiCOrderSelection.Instance.EnableCustomerDataGridRows = false;
                SiCOrderSelection.Instance.EnableGroupDataGridRows = false;

                // Clearing the flag keeps later list updates from entering this branch again for
                // the same request.
                SelectedCase.IsAutoEdit = false;

                // The copy lets a later cancel send the name back. _editCasename stays null for an
                // ignore or empty name, so a save then sends the ignore template instead.
                _currentEditCase = SelectedCase.ShallowCopy();

                // Copy Casename only when it is not an ignore string
                if (!SiSStringTemplates.IsIgnore(SelectedCase.Casename) && !string.IsNullOrEmpty(SelectedCase.Casename))
                {
                    _editCasename = SelectedCase.Casename;
                }
            }

            // Counts every item in Items, selected or not.
            NumberOfCases = Items.Count;
        }

        #endregion
    }
}
