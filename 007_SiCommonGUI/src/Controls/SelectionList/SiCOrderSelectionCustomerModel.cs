/*
 * Keeps a selection list of patients grouped by dentist, tracks which group and which customer are
 * selected, and lets the user edit or delete the selected customer in place. The routed commands
 * are bound class-wide to DataGrid, Button and TextBox in the constructor. Their handlers, the
 * Return and Escape key hooks and the list-update callbacks turn UI activity into
 * SiSMessageWFASelectionListData messages sent through SiCSelectionListManager. Editing begins by
 * snapshotting the customer into _currentEditPatient. Each typed field is stored in an _edit*
 * field and restarts a debounce timer that sends TEXT_CHANGED; save sends SELECT_EDIT_SAVE and
 * cancel sends EDIT_CANCEL with the snapshot values. After each list refresh, ListUpdateCompleted
 * restores the selection from _selectedID (kept up to date from incoming item info) or from the
 * active search filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.Windows;
using SiCommonGUIInterfaces.Data;
using FenraNo;
using FenraNo.Base;
using FenraNo.Collection;
using FenraNo.Data;
using FenraNo.Manager;
using FenraNo.SelectionList;
using FenraNo.Utility;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  ///   OrderSelection-Customer-Klasse
  /// </summary>
  public class SiCOrderSelectionCustomerModel : SiCSelectionListModel<SiSPatient>, SiIMonolithicList, SiIOptionalInfoReceiver
  {
    /// <summary>
    /// Key that UpdateOptionalParameters looks up in the optional parameters; its value is parsed
    /// as a bool to show or collapse the wait layer.
    /// </summary>
    private const string IsWaitLayerVisibleParamName = "IsWaitLayerVisible";

    #region private Member

    // identifies the selected customer
    private string _selectedID;

    // identifies the current edited data set
    private SiCPatientViewModel _currentEditPatient = null;

    // delay between last interaction and sending
    private const int SendDelayMs = 350;

    // delay between last otpion and save
    private const int SaveDelayMs = 50;

    /// <summary>
    /// Debounce timer for edits. StartSendTimer creates it on first use and restarts it on every
    /// change. While it is running, CanDoCustomerSaveCommand reports false, so a save cannot be
    /// started before the last TEXT_CHANGED has gone out.
    /// </summary>
    private DispatcherTimer _timerSendData = null;
    /// <summary>
    /// Short timer used after Return or Escape. OnReturnPressed or OnKeyUp creates it on first use,
    /// and its tick runs DoSaveCustomerOnReturn after SaveDelayMs. Save and cancel stop it.
    /// </summary>
    private DispatcherTimer _timerSaveData = null;

    /// <summary>
    /// Text last typed into each edit box. Null means the box was not touched since the edit began
    /// or was last saved or cancelled; a null field is sent as SiSStringTemplates.GetIgnore()
    /// instead of a value. _editLastName is sent as Dentist in inLab mode and as LastName in the
    /// CEREC modes.
    /// </summary>
    private string _editLastName = null;
    private string _editFirstName = null;
    /// <summary>
    /// Unlike the other edit fields, this one is seeded from the snapshot's DateOfBirth when
    /// editing starts, so during an edit it holds the date that save validation parses.
    /// </summary>
    private string _editDateOfBirth = null;
    private string _editExtID = null;

    /// <summary>
    /// Built in the constructor over Items, grouped by each patient's Dentist string. Its Groups
    /// feed selection, searching and the customer counts.
    /// </summary>
    private SiCGroupingCollectionView<string, SiCPatientViewModel, SiCObservableCollection<SiISelectionListItem> > _groupingCollectionView;

    /// <summary>
    /// Column visibility flags. CurrentOrderSelectionViewModePropertyChanged switches ShowLastName
    /// and ShowTechnician when the view mode changes.
    /// </summary>
    private bool _showId = true;
    private bool _showFirstName = true;
    private bool _showLastName = true;
    private bool _showDateOfBirth = true;
    private bool _showTechnician = true;

    /// <summary>
    /// Each command is bound class-wide in the constructor. Handlers check the sender's name or the
    /// command parameter to tell which control raised it.
    /// </summary>
    private readonly RoutedUICommand _selectedCustomerGroupChangedCommand = new RoutedUICommand("customer", "SelectedCustomerGroupChangedCommand", typeof(SiCOrderSelectionCustomerModel));
    private readonly RoutedUICommand _selectedCustomerChangedCommand = new RoutedUICommand("customer", "SelectedCustomerChangedCommand", typeof(SiCOrderSelectionCustomerModel));
    private readonly RoutedUICommand _customerEditCommand = new RoutedUICommand("edit a customer", "CustomerEditCommand", typeof(SiCOrderSelectionCustomerModel));
    private readonly RoutedUICommand _customerSaveCommand = new RoutedUICommand("Save Edit", "CustomerSaveCommand", typeof(SiCOrderSelectionCustomerModel));
    private readonly RoutedUICommand _cancelEditCommand = new RoutedUICommand("Cancel Edit", "CancelEditCommand", typeof(SiCOrderSelectionCustomerModel));
    private readonly RoutedUICommand _customerDeleteCommand = new RoutedUICommand("delete a customer", "CustomerDeleteCommand", typeof(SiCOrderSelectionCustomerModel));
    private readonly RoutedUICommand _textChangedCommand = new RoutedUICommand("text changed", "TextChangedCommand", typeof(SiCOrderSelectionCustomerModel));
    private readonly RoutedUICommand _unloadedCommand = new RoutedUICommand("unloaded", "UnloadedCommand", typeof(SiCOrderSelectionCustomerModel));

    #endregion

    #region public Events

    /// <summary>
    ///   Grouped view of the customers
    /// </summary>
    public SiCGroupingCollectionView<string, SiCPatientViewModel, SiCObservableCollection<SiISelectionListItem>> GroupingCollectionView
    {
      get { return _groupingCollectionView; }
    }

    /// <summary>
    ///   Identifies if the Id column should be visible
    /// </summary>
    public bool ShowId
    {
      get { return _showId; }
      set
      {
        _showId = value;
        OnPropertyChanged("ShowId");
      }
    }

    /// <summary>
    ///   Identifies if the FirstName column should be visible
    /// </summary>
    public bool ShowFirstName
    {
      get { return _showFirstName; }
      set
      {
        _showFirstName = value;
        OnPropertyChanged("ShowFirstName");
      }
    }

    /// <summary>
    ///   Identifies if the LastName column should be visible
    /// </summary>
    public bool ShowLastName
    {
      get { return _showLastName; }
      set
      {
        _showLastName = value;
        OnPropertyChanged("ShowLastName");
      }
    }

    /// <summary>
    ///   Identifies if the date of birth column should be visible
    /// </summary>
    public bool ShowDateOfBirth
    {
      get { return _showDateOfBirth; }
      set
      {
        _showDateOfBirth = value;
        OnPropertyChanged("ShowDateOfBirth");
      }
    }

    /// <summary>
    ///   Identifies if the dentist column should be visible
    /// </summary>
    private bool _showDentist = false;
    /// <summary>
    /// Set by ListUpdateCompleted: true in inLab mode or whenever the view has more than one
    /// dentist group.
    /// </summary>
    public bool ShowDentist
    {
      get { return _showDentist; }
      set
      {
        _showDentist = value;
        OnPropertyChanged("ShowDentist");
      }
    }

    /// <summary>
    ///   Identifies if the technician column should be visible
    /// </summary>
    public bool ShowTechnician
    {
      get { return _showTechnician; }
      set
      {
        _showTechnician = value;
        OnPropertyChanged("ShowTechnician");
      }
    }

    /// <summary>
    /// Recomputed in the OnPropertyChanged override whenever SelectedCustomer is set; zero when no
    /// group is selected.
    /// </summary>
    private int _numberOfCustomersInSelectedGroup = 0;

    /// <summary>
    /// Number of Customers in selection group.
    /// </summary>
    public int NumberOfCustomersInSelectedGroup
    {
      get { return _numberOfCustomersInSelectedGroup; }
      set
      {
        _numberOfCustomersInSelectedGroup = value;
        OnPropertyChanged("NumberOfCustomersInSelectedGroup");
      }
    }

    /// <summary>
    /// Sum of item counts over all groups of the grouping view, recomputed together with
    /// NumberOfCustomersInSelectedGroup.
    /// </summary>
    private int _numberOfCustomersInAllGroups = 0;

    /// <summary>
    /// Number of all Customers.
    /// </summary>
    public int NumberOfCustomersInAllGroups
    {
      get { return _numberOfCustomersInAllGroups; }
      set
      {
        _numberOfCustomersInAllGroups = value;
        OnPropertyChanged("NumberOfCustomersInAllGroups");
      }
    }

    #region public Properties

    /// <summary>
    ///   Visibility of the wait layer
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Visibility des WaitLayers, der hiermit über die PatientCase-Bubble gelegt werden kann")]
    public Visibility WaitLayerVisibility
    {
      // Defaults to Collapsed; UpdateOptionalParameters changes it through SetCurrentValue, so any
      // binding on the property stays in place.
      get { return (Visibility)GetValue(WaitLayerVisibilityProperty); }
      set { SetValue(WaitLayerVisibilityProperty, value); }
    }

    public static readonly DependencyProperty WaitLayerVisibilityProperty =
      DependencyProperty.Register("WaitLayerVisibility", typeof(Visibility), typeof(SiCOrderSelectionCustomerModel),
        new FrameworkPropertyMetadata(Visibility.Collapsed));

    /// <summary>
    /// While true, the case and group grids have their rows disabled and the edit boxes take the
    /// place of the other controls.
    /// </summary>
    private bool _isEditing = false;

    /// <summary>
    ///   Indicates if Editing-Properties is available (other controls should be invisible then)
    /// </summary>
    public bool IsEditing
    {
      get => _isEditing;
      set {
        _isEditing = value;
        OnPropertyChanged("IsEditing");
      }
    }

    /// <summary>
    /// Backing field for the group shown on the left; every set also pushes the value into
    /// SelectedCustomerGroupInComboBox.
    /// </summary>
    private SiCGroup<string, SiCPatientViewModel> _selectedCustomerGroup;

    /// <summary>
    ///   Mapping of the GroupingCollectionView.SelectedGroupProperty
    /// </summary>
    public SiCGroup<string, SiCPatientViewModel> SelectedCustomerGroup
    {
      get => _selectedCustomerGroup;
      set {
        _selectedCustomerGroup = value;
        OnPropertyChanged("SelectedCustomerGroup");
        // Copying the group into the dependency property fires
        // OnSelectedCustomerGroupInComboBoxChanged, which can call SelectGroup and set this
        // property again. WPF raises a dependency property callback only when the value actually
        // changes, so the second assignment of the same group does not loop.
        SelectedCustomerGroupInComboBox = value;
      }
    }

    /// <summary>
    /// Setting SelectedCustomer here changes only the local selection; the OnPropertyChanged
    /// override then refreshes both customer counts. Selection requests to the host go through
    /// SendSelectionChanged instead.
    /// </summary>
    private SiCPatientViewModel _selectedCustomer;

    /// <summary>
    ///   Mapping of the GroupingCollectionView.SelectedItemProperty
    /// </summary>
    public SiCPatientViewModel SelectedCustomer
    {
      get => _selectedCustomer;
      set {
        _selectedCustomer = value;
        OnPropertyChanged("SelectedCustomer");
      }
    }

    /// <summary>
    /// Stored lower-cased by UpdateSearchFilter, and null when no search is active, so
    /// IsPatientIncludedInSearch can compare it directly with lower-cased names.
    /// </summary>
    private string _currentSearchString = null;

    /// <summary>
    ///   Current Search String
    /// </summary>
    public string CurrentSearchString
    {
      get => _currentSearchString;
      private set {
        _currentSearchString = value; 
        OnPropertyChanged("CurrentSearchString");
      }
    }

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Aktiver ViewMode der OrderSelection")]
    public SiEOrderSelectionViewMode CurrentOrderSelectionViewMode
    {
      get { return (SiEOrderSelectionViewMode)GetValue(CurrentOrderSelectionViewModeProperty); }
      set { SetValue(CurrentOrderSelectionViewModeProperty, value); }
    }

    /// <summary>
    /// Defaults to Undefined. The change callback adjusts the column flags; the coerce callback
    /// returns the value unchanged.
    /// </summary>
    public static readonly DependencyProperty CurrentOrderSelectionViewModeProperty = DependencyProperty.Register("CurrentOrderSelectionViewMode", typeof(SiEOrderSelectionViewMode),
      typeof(SiCOrderSelectionCustomerModel), new FrameworkPropertyMetadata(SiEOrderSelectionViewMode.Undefined, CurrentOrderSelectionViewModePropertyChanged, CurrentOrderSelectionViewModeCoerceValue));

    /// <summary>
    /// inLabMode hides the last-name column and shows the technician column. Every other value,
    /// including Undefined, shows last name and hides technician.
    /// </summary>
    private static void CurrentOrderSelectionViewModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCOrderSelectionCustomerModel bubbleCustomerModel = sender as SiCOrderSelectionCustomerModel;
      if (bubbleCustomerModel != null && args.NewValue != null)
      {
        switch ((SiEOrderSelectionViewMode)args.NewValue)
        {
          case SiEOrderSelectionViewMode.inLabMode:
            bubbleCustomerModel.ShowLastName = false;
            bubbleCustomerModel.ShowTechnician = true;
            break;
          case SiEOrderSelectionViewMode.CERECMode:
          case SiEOrderSelectionViewMode.CERECOrthoMode:
          default:
            bubbleCustomerModel.ShowLastName = true;
            bubbleCustomerModel.ShowTechnician = false;
            break;
        }
      }
    }

    private static object CurrentOrderSelectionViewModeCoerceValue(DependencyObject sender, object baseValue)
    {
      return baseValue;
    }



    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Selection der CustomerGroup über eine ComboBox selektiert wird ")]
    public SiCGroup<string, SiCPatientViewModel> SelectedCustomerGroupInComboBox
    {
      get { return (SiCGroup<string, SiCPatientViewModel>)GetValue(SelectedCustomerGroupInComboBoxProperty); }
      set { SetValue(SelectedCustomerGroupInComboBoxProperty, value); }
    }

    /// <summary>
    /// Bound to the group combo box. Changes from the UI or from the SelectedCustomerGroup setter
    /// run OnSelectedCustomerGroupInComboBoxChanged.
    /// </summary>
    static readonly DependencyProperty SelectedCustomerGroupInComboBoxProperty = DependencyProperty.Register("SelectedCustomerGroupInComboBox",
      typeof(SiCGroup<string, SiCPatientViewModel>), 
      typeof(SiCOrderSelectionCustomerModel), 
      new FrameworkPropertyMetadata(OnSelectedCustomerGroupInComboBoxChanged));

  
    #endregion

    #endregion
    /// <summary>
    /// RegisterClassCommandBinding attaches the bindings to every DataGrid, Button or TextBox in
    /// the application, not to one control. That is why the handlers filter by control name or
    /// command parameter.
    /// </summary>
    public SiCOrderSelectionCustomerModel()
    {
      CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(SelectedCustomerGroupChangedCommand, DoSelectedCustomerGroupChanged, CanDoSelectedCustomerGroupChanged));
      CommandManager.RegisterClassCommandBinding(typeof(DataGrid), new CommandBinding(SelectedCustomerChangedCommand, DoSelectedCustomerChangedCommand, CanDoSelectedCustomerChangedCommand));
      CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CustomerEditCommand, DoCustomerEditCommand, CanDoCustomerEditCommand));
      CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CustomerDeleteCommand, DoCustomerDeleteCommand, CanDoCustomerDeleteCommand));
      CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(CustomerSaveCommand, DoCustomerSaveCommand, CanDoCustomerSaveCommand));
      CommandManager.RegisterClassCommandBinding(typeof(Button),new CommandBinding(CancelEditCommand, DoCancelEditCommand, CanDoCancelEditCommand));
      CommandManager.RegisterClassCommandBinding(typeof(TextBox), new CommandBinding(TextChangedCommand, DoTextChangedCommand, CanDoTextChangedCommand));
      CommandManager.RegisterClassCommandBinding(typeof(TextBox), new CommandBinding(UnloadedCommand, DoUnloadedCommand, CanDoUnloadedCommand));
      // The lambda becomes the view's GroupPropertyGetter; SelectItem calls it to find the group
      // title (the dentist) of a patient.
      _groupingCollectionView = new SiCGroupingCollectionView<string, SiCPatientViewModel, SiCObservableCollection<SiISelectionListItem>>(Items
      , new Func<SiCPatientViewModel, string>((SiCPatientViewModel patient) => { return patient.Dentist; }));
    }

    #region Command Handler
    #region SelectedCustomerGroupChanged

    public RoutedUICommand SelectedCustomerGroupChangedCommand
    {
      get { return _selectedCustomerGroupChangedCommand; }
    }

    private void CanDoSelectedCustomerGroupChanged(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Reacts only to the grid named dataGridCustomerGroups. Its SelectedItem is cast to a group; a
    /// null selection makes SelectedCustomerGroupChanged do nothing.
    /// </summary>
    private void DoSelectedCustomerGroupChanged(object sender, ExecutedRoutedEventArgs e)
    {
      DataGrid dataGrid = sender as DataGrid;
      if (dataGrid != null && dataGrid.Name == "dataGridCustomerGroups")
      {
        SiCGroup<string, SiCPatientViewModel> selectedItem = ((SiCGroup<string, SiCPatientViewModel>)dataGrid.SelectedItem);
        SelectedCustomerGroupChanged(selectedItem, this);
      }
    }
    #endregion

    #region SelectedCustomerChanged

    public RoutedUICommand SelectedCustomerChangedCommand
    {
      get { return _selectedCustomerChangedCommand; }
    }

    private void CanDoSelectedCustomerChangedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Reacts only to DetailsDataGrid. A non-null row is not assigned to SelectedCustomer here; it
    /// is sent as a SELECT message through SendSelectionChanged.
    /// </summary>
    private void DoSelectedCustomerChangedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      DataGrid dataGrid = sender as DataGrid;
      if (dataGrid == null)
      {
        return;
      }

      if (dataGrid.Name == "DetailsDataGrid")
      {
        SiCPatientViewModel itemModel = (SiCPatientViewModel)dataGrid.SelectedItem;
        if (itemModel != null)
          SendSelectionChanged(itemModel);
      }
    }

    #endregion

    #region CustomerEdit

    public RoutedUICommand CustomerEditCommand
    {
      get { return _customerEditCommand; }
    }

    /// <summary>
    /// Also requires the customer grid rows to be enabled and a customer to be selected;
    /// DoCustomerEditCommand depends on that non-null SelectedCustomer.
    /// </summary>
    private void CanDoCustomerEditCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      // customer data may be edited if there is no other foreign customer or case that is under edit
      e.CanExecute = SiCOrderSelection.Instance.EnableCustomerDataGridRows &&
                     !SiCOrderSelection.Instance.IsCustomerOrCaseEditing() &&
                     SelectedCustomer != null;
    }

    /// <summary>
    /// Takes a ShallowCopy snapshot that DoCancelEdit later sends back, seeds the date-of-birth
    /// edit field and disables the case and group grids. It then starts the send timer, so one
    /// TEXT_CHANGED goes out 350 ms after editing begins.
    /// </summary>
    private void DoCustomerEditCommand(object sender, ExecutedRoutedEventArgs e)
    {
      // customer data may be edited if there is no other foreign customer or case that is under edit
      if (!SiCOrderSelection.Instance.IsCustomerOrCaseEditing())
      {
        _currentEditPatient = SelectedCustomer.ShallowCopy();
        _editDateOfBirth = _currentEditPatient.DateOfBirth;
        IsEditing = true;
        SiCOrderSelection.Instance.EnableCaseDataGridRows = false;
        SiCOrderSelection.Instance.EnableGroupDataGridRows = false;
        StartSendTimer();
      }
    }

    #endregion

    #region CustomerSave

    public RoutedUICommand CustomerSaveCommand
    {
      get { return _customerSaveCommand; }
    }

    /// <summary>
    /// Save is allowed only when no debounced send is pending and the selected customer is
    /// save-enabled and has no error. The date must also be acceptable: in the lab any date passes,
    /// and otherwise the date must be empty or parse in the current thread culture. For example,
    /// under de-DE "31.12.1980" parses, while "12/31/1980" fails, which disables save.
    /// </summary>
    private void CanDoCustomerSaveCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      if ((_timerSendData == null || !_timerSendData.IsEnabled) && SelectedCustomer != null && SelectedCustomer.IsSaveEnabled)
      {
        DateTime unused;
        e.CanExecute = !SelectedCustomer.HasError &&
                       (SiCApplicationInformationManager.Instance.IsInLab
                        || string.IsNullOrEmpty(_editDateOfBirth)
                        || DateTime.TryParse(_editDateOfBirth, Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out unused));
      }
      else
      {
        e.CanExecute = false;
      }
    }

    private void DoCustomerSaveCommand(object sender, ExecutedRoutedEventArgs e)
    {
      DoCustomerSaveCommand();
    }

    /// <summary>
    /// Shared by the Save command and the Return-key timer. Both timers are stopped first, so no
    /// TEXT_CHANGED or second save can fire after this save message.
    /// </summary>
    private void DoCustomerSaveCommand()
    {
      // Clear timers
      if (_timerSendData != null && _timerSendData.IsEnabled)
      {
        _timerSendData.Stop();
      }

      if (_timerSaveData != null && _timerSaveData.IsEnabled)
      {
        _timerSaveData.Stop();
      }
      // Create list entry to update the values
      SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
      selectionListData.isSelected = true;
      selectionListData.m_sUUID = SelectedCustomer.Uuid;
      SiSPatient patient = new SiSPatient();
      patient.eMsgAction = SiEMessageAction.UPDATE;

      // set properties of actual edit patient data
      patient.m_DateOfBirth = _editDateOfBirth == null ? SiSStringTemplates.GetIgnore() : _editDateOfBirth;
      patient.m_ExtId = _editExtID == null ? SiSStringTemplates.GetIgnore() : _editExtID;
      // Consider ViewMode for overwriting Dentist or LastName
      switch (CurrentOrderSelectionViewMode)
      {
        case SiEOrderSelectionViewMode.inLabMode:
          patient.m_Dentist = _editLastName == null ? SiSStringTemplates.GetIgnore() : _editLastName;
          break;
        case SiEOrderSelectionViewMode.CERECMode:
        case SiEOrderSelectionViewMode.CERECOrthoMode:
          patient.m_LastName = _editLastName == null ? SiSStringTemplates.GetIgnore() : _editLastName;
          break;
      }
      patient.m_FirstName = _editFirstName == null ? SiSStringTemplates.GetIgnore() : _editFirstName;
      selectionListData.m_PatientInfo = patient;
      selectionListData.selectionClickType = SiESelectionClickType.SELECT_EDIT_SAVE;
      selectionListData.selectionListKey = GuiElementKey;
      SiCSelectionListManager.Instance.Send(selectionListData);

      // Clear local data
      SiCOrderSelection.Instance.EnableCaseDataGridRows = true;
      SiCOrderSelection.Instance.EnableGroupDataGridRows = true;
      IsEditing = false;
      _editDateOfBirth = null;
      _editLastName = null;
      _editFirstName = null;
      _editExtID = null;
    }

    #endregion

    #region CancelEdit

    public RoutedUICommand CancelEditCommand
    {
      get { return _cancelEditCommand; }
    }

    private void CanDoCancelEditCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void DoCancelEditCommand(object sender, ExecutedRoutedEventArgs e)
    {
      DoCancelEdit();
    }

    #endregion

    #region CustomerDelete
    public RoutedUICommand CustomerDeleteCommand
    {
      get { return _customerDeleteCommand; }
    }

    /// <summary>
    /// Deletion is blocked in the save-as workflow and whenever the customer rows are disabled or
    /// nothing is selected.
    /// </summary>
    private void CanDoCustomerDeleteCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = SiCOrderSelection.Instance.EnableCustomerDataGridRows 
                     && !IsInSaveAsWorkflow() 
                     && SelectedCustomer != null;
    }

    /// <summary>
    /// Shows a modal yes/no box, using the guided variant only for the SixtyFifty scheme with the
    /// Wizard control style. eResult is read after Show returns, and only Yes sends a DELETE
    /// message built from the selected customer's current values.
    /// </summary>
    private void DoCustomerDeleteCommand(object sender, ExecutedRoutedEventArgs e)
    {
      SiSMessageBoxData messageBoxData = new SiSMessageBoxData();
      bool stepByStepActivated = SiCThemeSettings.CurrentColorScheme == EColorSchemes.SixtyFifty && SiCThemeSettings.CurrentControlStyle == EControlStyle.Wizard;
      messageBoxData.eType = stepByStepActivated ? EMessageBoxType.YESNOGUIDED : EMessageBoxType.YESNO;
      // A missing translation becomes an empty text instead of null.
      messageBoxData.sText = SiCLanguageManager.TranslateString("IDS_DeleteCustomerMsg") ?? string.Empty;
      SiCMessageBoxWindow.Show(Application.Current.MainWindow, messageBoxData, IntPtr.Zero);
      if (messageBoxData.eResult == EMessageBoxResult.Yes)
      {
        SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
        selectionListData.isSelected = true;
        selectionListData.m_sUUID = SelectedCustomer.Uuid;
        SiSPatient patient = new SiSPatient();
        patient.eMsgAction = SiEMessageAction.DELETE;
        patient.m_DateOfBirth = SelectedCustomer.DateOfBirth;
        switch (CurrentOrderSelectionViewMode)
        {
          case SiEOrderSelectionViewMode.inLabMode:
            // In inLab mode the model's LastName value is what is sent as the dentist.
            patient.m_Dentist = SelectedCustomer.LastName;
            break;
          case SiEOrderSelectionViewMode.CERECMode:
          case SiEOrderSelectionViewMode.CERECOrthoMode:
            patient.m_LastName = SelectedCustomer.LastName;
            break;
        }
        patient.m_FirstName = SelectedCustomer.FirstName;
        selectionListData.m_PatientInfo = patient;
        selectionListData.selectionClickType = SiESelectionClickType.DELETE;
        selectionListData.selectionListKey = GuiElementKey;
        SiCSelectionListManager.Instance.Send(selectionListData);
      }
    }
    #endregion

    #region CustomerTextChanged

    public RoutedUICommand TextChangedCommand
    {
      get { return _textChangedCommand; }
    }

    private void CanDoTextChangedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Ignored unless an edit is in progress. The command parameter must equal the sending
    /// TextBox's name, which filters out other text boxes that reach this class-wide binding. Each
    /// known field stores its text and restarts the 350 ms timer. For example, typing "Mü" and then
    /// "Mül" within 350 ms produces a single TEXT_CHANGED carrying "Mül".
    /// </summary>
    private void DoTextChangedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      if (IsEditing)
      {
        TextBox textBox = sender as TextBox;
        if (textBox != null)
        {
          if (!e.Parameter.Equals(textBox.Name))
          {
            return;
          }
          if (e.Parameter.Equals("LastName"))
          {
            _editLastName = textBox.Text;
            StartSendTimer();
          }
          else if (e.Parameter.Equals("FirstName"))
          {
            _editFirstName = textBox.Text;
            StartSendTimer();
          }
          else if (e.Parameter.Equals("DateOfBirth"))
          {
            _editDateOfBirth = textBox.Text;
            StartSendTimer();
          }
          else if(e.Parameter.Equals("ExtID"))
          {
            _editExtID = textBox.Text;
            StartSendTimer();
          }
        }
      }
    }

    #endregion

    #region Unloaded

    public RoutedUICommand UnloadedCommand
    {
      get { return _unloadedCommand; }
    }

    /// <summary>
    /// Outside the lab only; in the lab the command cannot execute.
    /// </summary>
    private void CanDoUnloadedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = !SiCApplicationInformationManager.Instance.IsInLab;
    }

    /// <summary>
    /// When the DateOfBirth box unloads during an edit, the timer is restarted so the date typed
    /// last is still sent.
    /// </summary>
    private void DoUnloadedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      if (IsEditing)
      {
        TextBox textBox = sender as TextBox;
        if (textBox != null && e.Parameter.Equals("DateOfBirth"))
        {
          StartSendTimer();
        }
      }
    }

    #endregion
    #endregion

    #region private Methods

    /// <summary>
    /// A null GuiElementKey gives a null target, which never equals the save-as value, so the
    /// result is false.
    /// </summary>
    private bool IsInSaveAsWorkflow()
    {
      var key = GuiElementKey;

      return key?.GetTarget() == SiESelectionTarget.TOOTH_RESTORMOD_ACQ_SAVE_AS;
    }

    /// <summary>
    ///   Start timer to send current data after a delay period
    /// </summary>
    private void StartSendTimer()
    {
      // The timer is created on this object's Dispatcher at Send priority. Stop followed by Start
      // restarts the interval, so only the last change of a burst closer together than 350 ms
      // leads to a tick.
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
    ///   cancel current edit
    /// </summary>
    private void DoCancelEdit()
    {
      // Stops both timers so that no TEXT_CHANGED or save fires after the cancel. The EDIT_CANCEL
      // message carries the values captured in _currentEditPatient when the edit began, so it
      // needs that snapshot and a selected customer.
      if (_timerSendData != null && _timerSendData.IsEnabled)
      {
        _timerSendData.Stop();
      }

      if (_timerSaveData != null && _timerSaveData.IsEnabled)
      {
        _timerSaveData.Stop();
      }
      SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
      selectionListData.isSelected = true;
      selectionListData.m_sUUID = SelectedCustomer.Uuid;
      SiSPatient patient = new SiSPatient();
      patient.eMsgAction = SiEMessageAction.UPDATE;
      // Vorigen Patientendatensatz verwenden
      patient.m_DateOfBirth = _currentEditPatient.DateOfBirth;
      patient.m_ExtId = _currentEditPatient.ExtID;
      switch (CurrentOrderSelectionViewMode)
      {
        case SiEOrderSelectionViewMode.inLabMode:
          patient.m_Dentist = _currentEditPatient.LastName;
          break;
        case SiEOrderSelectionViewMode.CERECMode:
        case SiEOrderSelectionViewMode.CERECOrthoMode:
          patient.m_LastName = _currentEditPatient.LastName;
          break;
      }
      patient.m_FirstName = _currentEditPatient.FirstName;
      selectionListData.m_PatientInfo = patient;
      selectionListData.selectionClickType = SiESelectionClickType.EDIT_CANCEL;
      selectionListData.selectionListKey = GuiElementKey;
      SiCSelectionListManager.Instance.Send(selectionListData);

      // Leaves the same state as a save: editing ends, the grids are enabled and the edit fields
      // are cleared.
      IsEditing = false;
      SiCOrderSelection.Instance.EnableCaseDataGridRows = true;
      SiCOrderSelection.Instance.EnableGroupDataGridRows = true;

      _editDateOfBirth = null;
      _editLastName = null;
      _editFirstName = null;
      _editExtID = null;
    }

    /// <summary>
    ///   Send text changes for last logged value
    /// </summary>
    private void TimerElapsed(object sender, EventArgs e)
    {
      SendTextChanged();
    }

    /// <summary>
    /// The timer is stopped first because a DispatcherTimer keeps ticking until stopped; this makes
    /// each burst of typing send exactly once. The payload matches the one DoCustomerSaveCommand
    /// builds, apart from the TEXT_CHANGED click type.
    /// </summary>
    private void SendTextChanged()
    {
      if (_timerSendData != null)
      {
        _timerSendData.Stop();
      }
      SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
      selectionListData.isSelected = true;
      selectionListData.m_sUUID = SelectedCustomer.Uuid;
      SiSPatient patient = new SiSPatient();
      patient.eMsgAction = SiEMessageAction.UPDATE;

      patient.m_DateOfBirth = _editDateOfBirth == null ? SiSStringTemplates.GetIgnore() : _editDateOfBirth;
      patient.m_ExtId = _editExtID == null ? SiSStringTemplates.GetIgnore() : _editExtID;

      switch (CurrentOrderSelectionViewMode)
      {
        case SiEOrderSelectionViewMode.inLabMode:
          patient.m_Dentist = _editLastName == null ? SiSStringTemplates.GetIgnore() : _editLastName;
          break;
        case SiEOrderSelectionViewMode.CERECMode:
        case SiEOrderSelectionViewMode.CERECOrthoMode:
          patient.m_LastName = _editLastName == null ? SiSStringTemplates.GetIgnore() : _editLastName;
          break;
      }
      patient.m_FirstName = _editFirstName == null ? SiSStringTemplates.GetIgnore() : _editFirstName;
      selectionListData.m_PatientInfo = patient;
      selectionListData.selectionClickType = SiESelectionClickType.TEXT_CHANGED;
      selectionListData.selectionListKey = GuiElementKey;
      SiCSelectionListManager.Instance.Send(selectionListData);
    }

    /// <summary>
    /// Linear search over Items; returns null when no item has this uuid.
    /// </summary>
    private SiCPatientViewModel GetPatientModelByID(string uuid)
    {
      return Items.Cast<SiCPatientViewModel>().FirstOrDefault(
          patient => patient != null && patient.Uuid == uuid);
    }

    /// <summary>
    /// Tracks the uuid the host marks as selected. True sets it; false clears it only if it is the
    /// currently recorded uuid; a missing value leaves it unchanged. Example: with _selectedID "A",
    /// info "B" with false keeps "A", while info "A" with false clears it.
    /// </summary>
    private void UpdateSelectionIfRequired(SiSPatient info)
    {
      if (info != null)
      {
        if (info.isSelected.HasValue)
        {
          if (info.isSelected.Value)
          {
            _selectedID = info.m_sUUID;
          }
          else if (_selectedID == info.m_sUUID)
          {
            _selectedID = null;
          }
        }
      }
    }
    /// <summary>
    /// Returns the first item of the group flagged IsSelected, or null for a null or empty group.
    /// </summary>
    SiCPatientViewModel FindSelectedItemInGroup(SiCGroup<string, SiCPatientViewModel> group)
    {
      if (group == null || group.IsEmpty)
      {
        return null;
      }

      return group.Items.FirstOrDefault(patient => patient != null && patient.IsSelected);
    }
    #endregion

    #region private SelectionHandling
    /// <summary>
    /// An empty uuid or one not found among Items leaves the selection unchanged.
    /// </summary>
    private void SelectItem(string uuidToSelect, bool selected)
    {
      if (string.IsNullOrEmpty(uuidToSelect))
        return;

      var itemToSelect = Items.Cast<SiCPatientViewModel>().FirstOrDefault(patient => patient != null && patient.Uuid == uuidToSelect);

      SelectItem(itemToSelect, selected);
    }

    /// <summary>
    /// Finds the item's dentist group and selects it without choosing a first item.
    /// SelectedCustomer is set only if that group exists; selected=false does nothing.
    /// </summary>
    private void SelectItem(SiCPatientViewModel item, bool selected = true)
    {
      if (item == null)
        return;

      if (selected == true)
      {
        string groupTitle = _groupingCollectionView.GroupPropertyGetter(item);
        bool groupSeleceted = SelectGroup(groupTitle, false);
        if (groupSeleceted)
        {
          SelectedCustomer = item;
        }
      }
    }

    //Key ... Group
    //Selection of group results in displaying all Cases of this Group
    private bool SelectGroup(string groupKey, bool selectFirstItemInGroup)
    {
      // A title with no matching group gives null, which makes SelectGroup return false.
      var groupModel = _groupingCollectionView.GetGroup(groupKey);

      return SelectGroup(groupModel, selectFirstItemInGroup);
    }

    /// <summary>
    /// Sets the group, which also syncs the combo box. When asked to select a first item: outside
    /// save-as it sends SELECT for the group's first item unless that item is already the selected
    /// customer. In save-as it clears the local selection and sends an empty SELECT instead.
    /// Returns true for any non-null group.
    /// </summary>
    private bool SelectGroup(SiCGroup<string, SiCPatientViewModel> group, bool selectFirstItemInGroup)
    {
      if (group == null)
        return false;

      // Select out of Combo Box
      SelectedCustomerGroup = group;

      if (selectFirstItemInGroup == true)
      {
        if (!IsInSaveAsWorkflow())
        {
          if (SelectedCustomerGroup != null && !SelectedCustomerGroup.IsEmpty)
          {
            SiCPatientViewModel firstItemInGroup = SelectedCustomerGroup.Items.FirstOrDefault();
            if (firstItemInGroup != null && firstItemInGroup != SelectedCustomer)
            {
              SendSelectionChanged(firstItemInGroup);
            }
          }
        }
        else
        {
          SelectedCustomer = null;
          SendSelectionChanged(null);
        }
      }
      return true;
    }

    /// <summary>
    /// With no groups left, a recorded selection is withdrawn: an empty SELECT is sent and both
    /// selections are cleared. With groups present, a missing or filtered-out customer is replaced
    /// by the first item of the first group. A customer that still matches is selected again so its
    /// group stays in sync.
    /// </summary>
    private void SelectPatientAfterSearch()
    {
      if (_groupingCollectionView.Groups == null || _groupingCollectionView.Groups.Count == 0)
      {
        if (_selectedID != null)
        {
          SendSelectionChanged(null);
          SelectedCustomer = null;
          SelectedCustomerGroup = null;
        }
      }
      else
      {
        if (SelectedCustomer == null || !IsPatientIncludedInSearch(SelectedCustomer))
        {
          if (_groupingCollectionView.Groups != null && _groupingCollectionView.Groups.Any())
          {
            var firstGroup = _groupingCollectionView.Groups.First();

            SelectGroup(firstGroup, true);
          }
          else
          {
            SelectedCustomerGroup = null;
          }
        }
        else
        {
          if (SelectedCustomer != null)
          {
            SelectItem(SelectedCustomer);
          }
        }
      }
    }

    /// <summary>
    /// Filter predicate for the grouping view. An empty search keeps everything and a null patient
    /// is excluded. Otherwise it matches a lower-cased substring in first name, last name or
    /// dentist; for example the search "Mei" is stored as "mei" and matches the last name "Meier".
    /// </summary>
    private bool IsPatientIncludedInSearch(SiCPatientViewModel patient)
    {
      if (string.IsNullOrEmpty(CurrentSearchString))
        return true;

      if (patient == null)
        return false;

      return patient.FirstName.ToLowerInvariant().Contains(CurrentSearchString) ||
      patient.LastName.ToLowerInvariant().Contains(CurrentSearchString) ||
      patient.Dentist.ToLowerInvariant().Contains(CurrentSearchString);
    }

    /// <summary>
    /// Posts a CUSTOMER selection menu message with ITEM_CHECKED and CURRENT. UpdateSearchFilter
    /// uses it when a search starts on an empty list.
    /// </summary>
    private void RequestAllPatients()
    {
      SiSMessageWFAMenuSelectedData msgData = new SiSMessageWFAMenuSelectedData();
      msgData.menuKey = new SiCMenuKey(SiEMenuTarget.CUSTOMER, SiEMenuTargetKind.SELECTION);
      msgData.eMenuItemFunction = SiEMenuItemFunction.ITEM_CHECKED;
      msgData.eMenuItemCommand = SiEMenuItemCommand.CURRENT;
      SiCAPIMessageWFAStepMenuSelectedLevel2 msg = new SiCAPIMessageWFAStepMenuSelectedLevel2(msgData);
      msg.Post();
    }
    #endregion

    /// <summary>
    /// A null patient becomes an empty uuid, which serves as a deselect request. Only the uuid, the
    /// click type and the list key are filled in.
    /// </summary>
    private void SendSelectionChanged(SiCPatientViewModel selectedPatient)
    {
      var data = new SiSMessageWFASelectionListData();

      if (selectedPatient != null)
      {
        data.m_sUUID = selectedPatient.Uuid;
      }
      else
      {
        data.m_sUUID = string.Empty;
      }

      data.selectionClickType = SiESelectionClickType.SELECT;
      data.selectionListKey = GuiElementKey;

      SiCSelectionListManager.Instance.Send(data);
    }


    private void UpdateOrderSelection()
    {
      SiCOrderSelection.Instance.SetListVisibility();
    }

    /// <summary>
    /// Search filter for Items collection
    /// </summary>
    /// <param name="searchString"></param>
    public void UpdateSearchFilter(string searchString)
    {
      // An empty search removes the filter and posts an empty patient search. A non-empty one
      // stores it lower-cased, installs the filter, requests patients if the list is empty and
      // makes the list visible. In both cases the selection is then re-checked against the result.
      if (string.IsNullOrEmpty(searchString))
      {
        CurrentSearchString = null;
        _groupingCollectionView.Filter = null;
        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPatientSearchLevel2(string.Empty));
      }
      else
      {
        CurrentSearchString = searchString.ToLowerInvariant();
        _groupingCollectionView.Filter = IsPatientIncludedInSearch;
        if (Items == null || Items.Count == 0)
        {
          RequestAllPatients();
        }
        IsVisible = true;
        UpdateOrderSelection();
      }
      SelectPatientAfterSearch();
    }

    #region Overrides

    /// <summary>
    /// Builds an empty model carrying the current view mode; the base class receives it through
    /// this override.
    /// </summary>
    protected override SiISelectionListItem CreateItemModel(SiSPatient info)
    {
      return new SiCPatientViewModel(CurrentOrderSelectionViewMode);
    }

    /// <summary>
    /// Returns the existing model with the same uuid, or null if none exists.
    /// </summary>
    protected override SiISelectionListItem GetItemModel(SiSPatient info)
    {
      return GetPatientModelByID(info.m_sUUID);
    }

    /// <summary>
    /// Each added item makes the list visible and may update the recorded selected uuid.
    /// </summary>
    protected override void OnItemAdded(SiSPatient info, SiISelectionListItem itemModel)
    {
      base.OnItemAdded(info, itemModel);

      // Make the list visible
      IsVisible = true;

      UpdateSelectionIfRequired(info);

    }

    protected override void OnItemUpdated(SiSPatient info, SiISelectionListItem itemModel)
    {
      base.OnItemUpdated(info, itemModel);
      UpdateSelectionIfRequired(info);
    }

    /// <summary>
    /// Removing an item can change which lists should be visible, so visibility is refreshed.
    /// </summary>
    protected override void OnItemRemoved(SiSPatient info, SiISelectionListItem itemModel)
    {
      base.OnItemRemoved(info, itemModel);
      UpdateOrderSelection();
    }

    protected override void OnItemsCleared()
    {
      base.OnItemsCleared();
      // Stops a pending TEXT_CHANGED, since the items it would refer to are gone.
      if (_timerSendData != null)
      {
        _timerSendData.Stop();
      }
      // Leaves edit mode and re-enables the other grids, so the UI is not stuck with disabled rows
      // after the list empties.
      if (IsEditing)
      {
        IsEditing = false;
        SiCOrderSelection.Instance.EnableCaseDataGridRows = true;
        SiCOrderSelection.Instance.EnableGroupDataGridRows = true;
        _editDateOfBirth = null;
        _editLastName = null;
        _editFirstName = null;
        _editExtID = null;
      }
      if (IsEditing)
      {
        IsEditing = false;
        SiCOrderSelection.Instance.EnableCaseDataGridRows = true;
        SiCOrderSelection.Instance.EnableGroupDataGridRows = true;
        _editDateOfBirth = null;
        _editLastName = null;
        _editFirstName = null;
      }
      // Hides the list and clears both selections; clearing SelectedCustomer also resets the
      // counts through OnPropertyChanged.
      IsVisible = false;
      UpdateOrderSelection();

      this.SelectedCustomerGroup = null;
      this.SelectedCustomer = null;
    }

    public override bool ShowOnCrystalLayer()
    {
      return false;
    }
    #endregion

    /// <summary>
    /// Sends the current edit values at once, bypassing the debounce, then starts the 50 ms save
    /// timer. Stop-then-Start restarts the timer if it is already running.
    /// </summary>
    public void OnReturnPressed(object source, RoutedEventArgs args)
    {
      if (_timerSaveData != null)
      {
        _timerSaveData.Stop();
      }
      else
      {
        _timerSaveData = new DispatcherTimer(DispatcherPriority.Send, Dispatcher);
        _timerSaveData.Interval = TimeSpan.FromMilliseconds(SaveDelayMs);

        _timerSaveData.Tick += DoSaveCustomerOnReturn;
      }

      SendTextChanged();
      _timerSaveData.Start();
    }

    /// <summary>
    /// Stops the timer so the save runs once per start. Only HasError is checked before
    /// DoCustomerSaveCommand runs.
    /// </summary>
    private void DoSaveCustomerOnReturn(object sender, EventArgs e)
    {
      _timerSaveData.Stop();
      if (SelectedCustomer != null && !SelectedCustomer.HasError)
      {
        DoCustomerSaveCommand();
      }
    }

    /// <summary>
    /// Reacts only to Escape. It cancels the edit and then starts the same save timer; because the
    /// cancel cleared all edit fields, the save that follows carries ignore templates for every
    /// field.
    /// </summary>
    public void OnKeyUp(object source, RoutedEventArgs args)
    {
      var keyEventArgs = args as KeyEventArgs;
      if(keyEventArgs != null)
      {
        if (keyEventArgs.Key == Key.Escape)
        {
          if (_timerSaveData != null)
          {
            _timerSaveData.Stop();
          }
          else
          {
            _timerSaveData = new DispatcherTimer(DispatcherPriority.Send, Dispatcher);
            _timerSaveData.Interval = TimeSpan.FromMilliseconds(SaveDelayMs);

            _timerSaveData.Tick += DoSaveCustomerOnReturn;
          }

          DoCancelEdit();
          _timerSaveData.Start();
        }
      }
    }

    /// <summary>
    /// Forwards the new combo-box group to the shared selection logic.
    /// </summary>
    static void OnSelectedCustomerGroupInComboBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var owner = d as SiCOrderSelectionCustomerModel;
      var selectedGroup = e.NewValue as SiCGroup<string, SiCPatientViewModel>;

      SelectedCustomerGroupChanged(selectedGroup, owner);
    }

    /// <summary>
    /// It's necessary to have acces to this from outside the class (command)
    /// </summary>
    /// <param name="selectedGroup"></param>
    /// <param name="orderSelectionCustomerModel"></param>
    static void SelectedCustomerGroupChanged(SiCGroup<string, SiCPatientViewModel> selectedGroup, SiCOrderSelectionCustomerModel orderSelectionCustomerModel)
    {
      // A null group is ignored. If the group already holds a flagged selected item, only the
      // local selection is set; otherwise the group is selected and a SELECT is sent for its first
      // item.
      if (selectedGroup != null)
      {
        var itemInGroup = orderSelectionCustomerModel.FindSelectedItemInGroup(selectedGroup);
        if (itemInGroup != null)
        {
          orderSelectionCustomerModel.SelectItem(itemInGroup);
        }
        else
        {
          orderSelectionCustomerModel.SelectGroup(selectedGroup, true);
        }
      }
    }

    #region Collection View Callback Code
    public void ListUpdateStarted()
    {
    }

    /// <summary>
    /// Restores the selection after a refresh. Without a filter it selects the recorded uuid, or in
    /// the CEREC Ortho save-as workflow the first group. With a filter it keeps the recorded item
    /// if it still matches and otherwise picks again; for example, with search "mei" and a recorded
    /// "Schulz", SelectPatientAfterSearch chooses a new one.
    /// </summary>
    public void ListUpdateCompleted()
    {
      if (_groupingCollectionView.Filter == null)
      {
        if (_selectedID != null)
        {
          SelectItem(_selectedID, true);
        }
        else
        {
          if (SiCApplicationInformationManager.Instance.IsCerecOrtho
              && IsInSaveAsWorkflow()
              && _groupingCollectionView.Groups != null && _groupingCollectionView.Groups.Any())
          {
            var firstGroup = _groupingCollectionView.Groups.First();

            SelectGroup(firstGroup, true);
          }
        }
      }
      else
      {
        var selectedModel = GetPatientModelByID(_selectedID);
        if (IsPatientIncludedInSearch(selectedModel))
        {
          SelectItem(selectedModel);
        }
        else
        {
          SelectPatientAfterSearch();
        }
      }


      // The dentist column appears in inLab mode or when customers fall into more than one dentist
      // group.
      if (CurrentOrderSelectionViewMode == SiEOrderSelectionViewMode.inLabMode ||
          _groupingCollectionView.Groups.Count > 1)
      {
        ShowDentist = true;
      }
      else
      {
        ShowDentist = false;
      }

      UpdateOrderSelection();

      // A customer flagged IsAutoEdit enters edit mode as the edit command would, but without
      // starting the send timer. The flag is cleared so this happens only once.
      if (!IsEditing && SelectedCustomer != null && SelectedCustomer.IsAutoEdit)
      {
        SelectedCustomer.IsAutoEdit = false;
        _currentEditPatient = SelectedCustomer.ShallowCopy();
        _editDateOfBirth = _currentEditPatient.DateOfBirth;
        IsEditing = true;
        SiCOrderSelection.Instance.EnableCaseDataGridRows = false;
        SiCOrderSelection.Instance.EnableGroupDataGridRows = false;
      }

      // Forces WPF to re-query CanExecute, so the edit, save and delete buttons reflect the new
      // selection and edit state.
      CommandManager.InvalidateRequerySuggested();
    }

    #endregion

    /// <summary>
    /// A missing key or a value bool.TryParse rejects leaves the wait layer as it is; "true" and
    /// "False" are both accepted.
    /// </summary>
    public void UpdateOptionalParameters(Dictionary<string, string> parameters)
    {
      bool isWaitLayerVisible;
      if (parameters.ContainsKey(IsWaitLayerVisibleParamName) && bool.TryParse(parameters[IsWaitLayerVisibleParamName], out isWaitLayerVisible))
      {
        if (isWaitLayerVisible)
        {
          SetCurrentValue(WaitLayerVisibilityProperty, Visibility.Visible);
        }
        else
        {
          SetCurrentValue(WaitLayerVisibilityProperty, Visibility.Collapsed);
        }
      }
    }


    /// <summary>
    /// Only a SelectedCustomer change refreshes the counts, and each count is set only when it
    /// differs, to avoid extra notifications. Example: groups of 3 and 2 with the first selected
    /// give 3 and 5.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);

      if (propertyName == "SelectedCustomer")
      {
        if (SelectedCustomerGroup == null)
        {
          NumberOfCustomersInSelectedGroup = 0;
        }
        else
        {
          if (NumberOfCustomersInSelectedGroup != SelectedCustomerGroup.Items.Count)
            NumberOfCustomersInSelectedGroup = SelectedCustomerGroup.Items.Count;
        }
        int numb = 0;
        foreach (var c in GroupingCollectionView.Groups)
        {
          numb += c.Items.Count;
        }

        if (NumberOfCustomersInAllGroups != numb)
          NumberOfCustomersInAllGroups = numb;
      }
    }
  }
}
