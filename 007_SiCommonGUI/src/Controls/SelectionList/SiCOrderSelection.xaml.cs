/*
 * Hosts the order selection list: a WPF ItemsControl that owns a case model and a customer model,
 * receives list-menu messages, and turns them into search box, button visibility and enabled
 * state. Messages registered in the constructor are pushed into a command queue. Its
 * ProcessCommand handler walks each menu item, writes dependency properties with SetCurrentValue,
 * and registers or unregisters context-bar commands. Button state changes and search text changes
 * then call SetListVisibility, which adds or removes the shared static Instance from the
 * configuration layer depending on whether either model is visible. Close, Add Patient, Add Case
 * and reset search requests go out as posted API messages rather than direct calls.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Interaction logic for SiCOrderSelection.xaml
  /// </summary>
  [TemplatePart(Name = _templatePreviewMediaPlayerName, Type = typeof(SiCCrystalLayerMediaPlayer))]
  public partial class SiCOrderSelection : ItemsControl, INotifyPropertyChanged
  {
    /// <summary>
    /// These row-enable flags are backed by plain fields rather than dependency properties, so
    /// bindings refresh only because the setters raise PropertyChanged. All three start true.
    /// </summary>
    private bool _enableCaseDataGridRows = true;
    private bool _enableCustomerDataGridRows = true;
    private bool _enableGroupDataGridRows = true;

    /// <summary>
    /// This is the template part name looked up in OnLoaded; the TemplatePart attribute on the
    /// class advertises the same name to styling tools.
    /// </summary>
    private const string _templatePreviewMediaPlayerName = "PART_PreviewMediaPlayer";
    /// <summary>
    /// Assigned only in OnLoaded from the applied template, so it stays null before the control
    /// loads, when the template has no part of this name, or when that part has another type.
    /// </summary>
    public SiCCrystalLayerMediaPlayer PreviewMediaPlayer;

    #region Properties and Properties with backing field

    /// <summary>
    /// Identifies the <see cref="CaseModel"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty caseModelProperty = DependencyProperty.Register
          (
                  "CaseModel", typeof(SiCOrderSelectionCaseModel), typeof(SiCOrderSelection)
      );
    /// <inheritdoc />
    public SiCOrderSelectionCaseModel CaseModel
    {
      get { return (SiCOrderSelectionCaseModel)GetValue(caseModelProperty); }
      set { SetValue(caseModelProperty, value); }
    }

    /// <summary>
    /// Identifies the <see cref="CustomerModel"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty customerModelProperty = DependencyProperty.Register
          (
                  "CustomerModel", typeof(SiCOrderSelectionCustomerModel), typeof(SiCOrderSelection)
      );
    /// <inheritdoc />
    public SiCOrderSelectionCustomerModel CustomerModel
    {
      get { return (SiCOrderSelectionCustomerModel)GetValue(customerModelProperty); }
      set { SetValue(customerModelProperty, value); }
    }

    /// <summary>
    /// The setter raises PropertyChanged even when the new value equals the old one.
    /// </summary>
    public bool EnableCaseDataGridRows
    {
      get
      {
        return _enableCaseDataGridRows;
      }
      set
      {
        _enableCaseDataGridRows = value;
        OnPropertyChanged("EnableCaseDataGridRows");
      }
    }

    public bool EnableCustomerDataGridRows
    {
      get
      {
        return _enableCustomerDataGridRows;
      }
      set
      {
        _enableCustomerDataGridRows = value;
        OnPropertyChanged("EnableCustomerDataGridRows");
      }
    }

    public bool EnableGroupDataGridRows
    {
      get
      {
        return _enableGroupDataGridRows;
      }
      set
      {
        _enableGroupDataGridRows = value;
        OnPropertyChanged("EnableGroupDataGridRows");
      }
    }

    /// <summary>
    /// Registered without metadata, so the search box starts hidden (false) until a Search item
    /// with Enumerate or Update arrives.
    /// </summary>
    private static readonly DependencyProperty _isSearchVisibleProperty = DependencyProperty.Register
     (
             "IsSearchVisible", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool IsSearchVisible
    {
      get { return (bool)GetValue(_isSearchVisibleProperty); }
      set { SetValue(_isSearchVisibleProperty, value); }
    }

    /// <summary>
    /// Filled from the sData of a Search message and cleared on Close; it is also the argument
    /// formatted into NoPatientsFoundText.
    /// </summary>
    private static readonly DependencyProperty _searchTextProperty = DependencyProperty.Register
      (
              "SearchText", typeof(string), typeof(SiCOrderSelection)
      );
    /// <inheritdoc />
    public string SearchText
    {
      get { return (string)GetValue(_searchTextProperty); }
      set { SetValue(_searchTextProperty, value); }
    }

    /// <summary>
    /// Rebuilt after every Search item from the translated IDS_NoPatientsFound string, with
    /// SearchText as its format argument.
    /// </summary>
    private static readonly DependencyProperty _noPatientsFoundTextProperty = DependencyProperty.Register
      (
              "NoPatientsFoundText", typeof(string), typeof(SiCOrderSelection)
      );
    /// <inheritdoc />
    public string NoPatientsFoundText
    {
      get { return (string)GetValue(_noPatientsFoundTextProperty); }
      set { SetValue(_noPatientsFoundTextProperty, value); }
    }

    /// <summary>
    /// The stored type is Visibility, defaulting to Collapsed, while the CLR wrapper below exposes
    /// it as a string.
    /// </summary>
    private static readonly DependencyProperty _noPatientsFoundGridVisibilityProperty = DependencyProperty.Register
      (
              "NoPatientsFoundGridVisibility", typeof(Visibility), typeof(SiCOrderSelection), new FrameworkPropertyMetadata(Visibility.Collapsed)
      );
    /// <inheritdoc />
    public string NoPatientsFoundGridVisibility
    {
      // Returns the enum name, e.g. Visibility.Collapsed becomes "Collapsed".
      get { return GetValue(_noPatientsFoundGridVisibilityProperty).ToString(); }
      // Enum.Parse accepts a Visibility name such as "Visible" or a numeric string; a name outside
      // the enum throws ArgumentException and null throws ArgumentNullException. Code in this
      // class bypasses the wrapper and writes Visibility values directly.
      set { SetValue(_noPatientsFoundGridVisibilityProperty, (Visibility)Enum.Parse(typeof(Visibility), value)); }
    }

    /// <summary>
    /// The Visibility and Enabled bool pairs from here on have no metadata, so each starts false;
    /// SetButtonVisibilityAndEnabledState writes them from incoming menu items.
    /// </summary>
    public static readonly DependencyProperty _addPatientVisibilityProperty = DependencyProperty.Register
       (
               "AddPatientVisibility", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool AddPatientVisibility
    {
      get { return (bool)GetValue(_addPatientVisibilityProperty); }
      set { SetValue(_addPatientVisibilityProperty, value); }
    }

    public static readonly DependencyProperty _reloadDatabaseVisibilityProperty = DependencyProperty.Register
       (
               "ReloadDatabaseVisibility", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool ReloadDatabaseVisibility
    {
      get { return (bool)GetValue(_reloadDatabaseVisibilityProperty); }
      set { SetValue(_reloadDatabaseVisibilityProperty, value); }
    }

    public static readonly DependencyProperty _reloadDatabasePendingVisibilityProperty = DependencyProperty.Register
       (
               "ReloadDatabasePendingVisibility", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool ReloadDatabasePendingVisibility
    {
      get { return (bool)GetValue(_reloadDatabasePendingVisibilityProperty); }
      set { SetValue(_reloadDatabasePendingVisibilityProperty, value); }
    }

    public static readonly DependencyProperty _addCaseVisibilityProperty = DependencyProperty.Register
     (
             "AddCaseVisibility", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool AddCaseVisibility
    {
      get { return (bool)GetValue(_addCaseVisibilityProperty); }
      set { SetValue(_addCaseVisibilityProperty, value); }
    }

    public static readonly DependencyProperty _addVideoVisibilityProperty = DependencyProperty.Register
     (
             "AddVideoVisibility", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool AddVideoVisibility
    {
      get { return (bool)GetValue(_addVideoVisibilityProperty); }
      set { SetValue(_addVideoVisibilityProperty, value); }
    }

    public static readonly DependencyProperty _addCmGWorkflowVisibilityProperty = DependencyProperty.Register
     (
             "AddCmGWorkflowVisibility", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool AddCmGWorkflowVisibility
    {
      get { return (bool)GetValue(_addCmGWorkflowVisibilityProperty); }
      set { SetValue(_addCmGWorkflowVisibilityProperty, value); }
    }

    public static readonly DependencyProperty _addPatientEnabledProperty = DependencyProperty.Register
      (
              "AddPatientEnabled", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool AddPatientEnabled
    {
      get { return (bool)GetValue(_addPatientEnabledProperty); }
      set { SetValue(_addPatientEnabledProperty, value); }
    }

    /// <summary>
    /// Unlike the other flags, this defaults to true through UIPropertyMetadata, so the search text
    /// is editable before any Search item sets it.
    /// </summary>
    public static readonly DependencyProperty _searchTextEnabledProperty = DependencyProperty.Register
    (
            "SearchTextEnabled", typeof(bool), typeof(SiCOrderSelection), new UIPropertyMetadata(true)
   );
    /// <inheritdoc />
    public bool SearchTextEnabled
    {
      get { return (bool)GetValue(_searchTextEnabledProperty); }
      set { SetValue(_searchTextEnabledProperty, value); }
    }

    public static readonly DependencyProperty _reloadDatabaseEnabledProperty = DependencyProperty.Register
     (
             "ReloadDatabaseEnabled", typeof(bool), typeof(SiCOrderSelection)
    );
    /// <inheritdoc />
    public bool ReloadDatabaseEnabled
    {
      get { return (bool)GetValue(_reloadDatabaseEnabledProperty); }
      set { SetValue(_reloadDatabaseEnabledProperty, value); }
    }

    public static readonly DependencyProperty _reloadDatabasePendingEnabledProperty = DependencyProperty.Register
     (
             "ReloadDatabasePendingEnabled", typeof(bool), typeof(SiCOrderSelection)
    );
    /// <inheritdoc />
    public bool ReloadDatabasePendingEnabled
    {
      get { return (bool)GetValue(_reloadDatabasePendingEnabledProperty); }
      set { SetValue(_reloadDatabasePendingEnabledProperty, value); }
    }

    public static readonly DependencyProperty _addCaseEnabledProperty = DependencyProperty.Register
     (
             "AddCaseEnabled", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool AddCaseEnabled
    {
      get { return (bool)GetValue(_addCaseEnabledProperty); }
      set { SetValue(_addCaseEnabledProperty, value); }
    }

    public static readonly DependencyProperty _addVideoEnabledProperty = DependencyProperty.Register
     (
             "AddVideoEnabled", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool AddVideoEnabled
    {
      get { return (bool)GetValue(_addVideoEnabledProperty); }
      set { SetValue(_addVideoEnabledProperty, value); }
    }

    /// <summary>
    /// Overwritten only when an AddVideo item carries non-empty sData that is not an ignore
    /// template; otherwise the previous tooltip text stays.
    /// </summary>
    public static readonly DependencyProperty _addVideoDisabledToolTipProperty = DependencyProperty.Register
     (
             "AddVideoDisabledToolTip", typeof(string), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public string AddVideoDisabledToolTip
    {
      get { return (string)GetValue(_addVideoDisabledToolTipProperty); }
      set { SetValue(_addVideoDisabledToolTipProperty, value); }
    }

    public static readonly DependencyProperty _addCmGWorkflowEnabledProperty = DependencyProperty.Register
    (
            "AddCmGWorkflowEnabled", typeof(bool), typeof(SiCOrderSelection)
    );
    /// <inheritdoc />
    public bool AddCmGWorkflowEnabled
    {
      get { return (bool)GetValue(_addCmGWorkflowEnabledProperty); }
      set { SetValue(_addCmGWorkflowEnabledProperty, value); }
    }

    public static readonly DependencyProperty _closeListEnabledProperty = DependencyProperty.Register
     (
             "CloseListEnabled", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool CloseListEnabled
    {
      get { return (bool)GetValue(_closeListEnabledProperty); }
      set { SetValue(_closeListEnabledProperty, value); }
    }

    /// <summary>
    /// Close items with Enumerate or Update always set this to true, regardless of the item's own
    /// isVisible.
    /// </summary>
    public static readonly DependencyProperty _closeListVisibilityProperty = DependencyProperty.Register
     (
             "CloseListVisibility", typeof(bool), typeof(SiCOrderSelection)
     );
    /// <inheritdoc />
    public bool CloseListVisibility
    {
      get { return (bool)GetValue(_closeListVisibilityProperty); }
      set { SetValue(_closeListVisibilityProperty, value); }
    }

    /// <summary>
    /// The constructor binds this one-way into both models, so writing it here also updates
    /// CaseModel and CustomerModel; its starting value comes from the order selection
    /// configuration.
    /// </summary>
    public static readonly DependencyProperty _currentOrderSelectionViewModeProperty = DependencyProperty.Register
		(
			"CurrentOrderSelectionViewMode", typeof(SiEOrderSelectionViewMode), typeof(SiCOrderSelection)
		);
		/// <inheritdoc />
		public SiEOrderSelectionViewMode CurrentOrderSelectionViewMode
		{
			get { return (SiEOrderSelectionViewMode)GetValue(_currentOrderSelectionViewModeProperty); }
			set { SetValue(_currentOrderSelectionViewModeProperty, value); }
		}

		public static readonly DependencyProperty buttonMenuItemFunctionProperty = DependencyProperty.Register
		(
            "ButtonMenuItemFunction", typeof(SiEMenuItemFunction), typeof(SiCOrderSelection)
    );
		/// <inheritdoc />
		public SiEMenuItemFunction ButtonMenuItemFunction
		{
			get { return (SiEMenuItemFunction)GetValue(buttonMenuItemFunctionProperty); }
			set { SetValue(buttonMenuItemFunctionProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="IsInSaveAsWorkFlow"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsInSaveAsWorkFlowProperty = DependencyProperty.Register
			(
				"IsInSaveAsWorkFlow", typeof(bool), typeof(SiCOrderSelection), new FrameworkPropertyMetadata(false,
				new PropertyChangedCallback(IsInSaveAsWorkFlowPropertyChanged))
			);
    /// <summary>
    /// ob das Workflow in SaveAs ist.
    /// </summary>
    [Browsable(true)]
		[Category("Evvovik")]
		[Description("ob das Workflow in SaveAs ist.")]
		public bool IsInSaveAsWorkFlow
		{
			get { return (bool)GetValue(IsInSaveAsWorkFlowProperty); }
			set { SetValue(IsInSaveAsWorkFlowProperty, value); }
		}

		/// <summary>
		/// Reacts to IsInSaveAsWorkFlow changes on any instance by registering or removing the
		/// Close context-bar option; the registered command always targets the static Instance, not
		/// the sender.
		/// </summary>
		private static void IsInSaveAsWorkFlowPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			// Values that are null or not booleans are ignored and leave the context bar
			// unchanged.
			if (args.NewValue == null || !(args.NewValue is Boolean))
			{
				return;
			}
			// False removes the Close option, passing null as the command; true registers a relay
			// command that posts the Close selection through CloseSaveAs.
			if (!(bool)args.NewValue)
			{
				SiCContextBarManager.Instance.UnregisterOption(SiEListMenuItemFunction.Close, null);
			}
			else
			{
				SiCContextBarManager.Instance.RegisterOption(SiEListMenuItemFunction.Close, new SiCRelayCommand(Instance.CloseSaveAs));
			}
		}

    /// <summary>
    /// Created on first access of ResetSearchCommand and reused afterwards, so bindings always see
    /// the same command object.
    /// </summary>
    private SiCRelayCommand _resetSearchCommand = null;

    /// <summary>
    /// Gets the ResetSearchCommand.
    /// </summary>
    public SiCRelayCommand ResetSearchCommand
    {
      get
      {
        if (this._resetSearchCommand == null)
        {
          this._resetSearchCommand = new SiCRelayCommand(DoResetSearchCommand);
        }
        return this._resetSearchCommand;
      }
    }

    /// <summary>
    /// Does not touch SearchText directly; it only posts a patient search message carrying an empty
    /// string.
    /// </summary>
    private void DoResetSearchCommand(object obj)
    {
      //Ist im Grunde wie STRG+A in SearchText zu tippen.
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPatientSearchLevel2(string.Empty));
    }

    /// <summary>
    /// Defaults to Collapsed. This is separate from OnUnloaded, which sets the player's own
    /// Visibility to Hidden.
    /// </summary>
    public static readonly DependencyProperty PreviewMediaPlayerVisibilityProperty = DependencyProperty.Register
      (
        "PreviewMediaPlayerVisibility", typeof(Visibility), typeof(SiCOrderSelection), new FrameworkPropertyMetadata(Visibility.Collapsed)
      );

  /// <summary>
  /// Steuert die Sichtbarkeit des Preview-MediaPlayers
  /// </summary>
  [Browsable(true)]
    [Category("Evvovik")]
    [Description("Steuert die Sichtbarkeit des Preview-MediaPlayers")]
    public Visibility PreviewMediaPlayerVisibility
    {
      get { return (Visibility)GetValue(PreviewMediaPlayerVisibilityProperty); }
      set { SetValue(PreviewMediaPlayerVisibilityProperty, value); }
    }
    #endregion

    /// <summary>
    /// Fügt die Liste dem ConfigurationLayer hinzu, wenn CaseModel oder CustomerModel sichtbar ist, sonst wird sie entfernt.
    /// </summary>
    public void SetListVisibility()
    {
      // Expects both models to be non-null; the constructor sets them, but replacing either with
      // null makes this throw NullReferenceException.
      if (!CaseModel.IsVisible && !CustomerModel.IsVisible)
      {
        // Acts on the static Instance rather than this, so a call from any instance adds or
        // removes the same shared object. The Contains checks keep it from being added twice or
        // removed when absent.
        if (SiCConfigurationLayerManager.Instance.Items.Contains(Instance))
        {
          SiCConfigurationLayerManager.Instance.Items.Remove(Instance);
        }
      }
      else if (!SiCConfigurationLayerManager.Instance.Items.Contains(Instance))
      {
        SiCConfigurationLayerManager.Instance.Items.Add(Instance);
      }
    }

    /// <summary>
    /// Buffers list-menu messages between arrival in SiCPatientListMenu_MessageArrived and
    /// processing in messageQueuePatientListMenu_ProcessCommand.
    /// </summary>
    SiCCommandQueue<SiSMessageGUIListMenuData> messageQueuePatientListMenu;
    /// <summary>
    /// Constructor
    /// </summary>
    public SiCOrderSelection()
    {
      Loaded += OnLoaded;
      Unloaded += OnUnloaded;
      // SetCurrentValue gives each new control its own fresh models without replacing a binding
      // that a style or XAML places on these properties.
      SetCurrentValue(caseModelProperty, new SiCOrderSelectionCaseModel());
      SetCurrentValue(customerModelProperty, new SiCOrderSelectionCustomerModel());
      // The queue and its handler are wired before RegisterMessages, because the arrival callback
      // enqueues into this field and would fail if a message came while it was still null.
      messageQueuePatientListMenu = new SiCCommandQueue<SiSMessageGUIListMenuData>();
      messageQueuePatientListMenu.ProcessCommand += messageQueuePatientListMenu_ProcessCommand;
      RegisterMessages();

      // CaseModel und CustomerModel horchen ebenfalls auf die Veränderungen von CurrentOrderSelectionViewMode.
      Binding myBinding = new Binding("CurrentOrderSelectionViewMode");
      // One-way from this control to each model, so the models cannot push a view mode back.
      myBinding.Source = this;
      myBinding.Mode = BindingMode.OneWay;
      // Bindings are attached before the configured view mode is assigned below, so both models
      // receive that value through the binding.
      BindingOperations.SetBinding(CaseModel, SiCOrderSelectionCaseModel.CurrentOrderSelectionViewModeProperty, myBinding);
      BindingOperations.SetBinding(CustomerModel, SiCOrderSelectionCustomerModel.CurrentOrderSelectionViewModeProperty, myBinding);

      EProduct product = SiCApplicationInformationManager.Instance.Product;
      // Sets a local value from configuration, overriding the property default; the value then
      // flows to both models.
      CurrentOrderSelectionViewMode = SiCConfigurationManager.Instance.Configuration.OrderSelectionConfiguration.OrderSelectionViewMode;
    }

    /// <summary>
    /// Reset "Leerer Preview" on List Unloaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      // Hidden rather than Collapsed keeps the player's layout space; the null check covers
      // templates without the part.
      if (PreviewMediaPlayer != null)
        PreviewMediaPlayer.Visibility = Visibility.Hidden;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // GetTemplateChild returns null when the template has no such part, and the as cast yields
      // null for an element of another type. This runs on every Loaded, so a re-templated control
      // picks up the new player.
      PreviewMediaPlayer = GetTemplateChild(_templatePreviewMediaPlayerName) as SiCCrystalLayerMediaPlayer;
    }

    private void SiCPatientListMenu_MessageArrived(SiSMessageGUIListMenuData data)
    {
      // Only enqueues the message; the queue's ProcessCommand event does the actual work.
      messageQueuePatientListMenu.Enqueue(data);
    }

    private void RegisterMessages()
    {
      // The handler for the level-2 GUI list-menu message type receives this method as its typed
      // delegate; each constructed instance registers its own callback.
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIListMenuLevel2)).Register(
        (SiCAPIMessageHandler<SiSMessageGUIListMenuData>.MsgDelegate)SiCPatientListMenu_MessageArrived);
    }

    private void messageQueuePatientListMenu_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIListMenuData> e)
    {
      // A null event argument is rejected, while null Data or a null item list is ignored below
      // without error.
      if (e == null)
        throw new ArgumentNullException("Data");

      SiSMessageGUIListMenuData data = e.Data;
      if (data != null)
      {
        List<SiSListMenuItem> items = data.items;
        if (items != null)
        {
          // Items are handled in list order, and functions not matched below are skipped. Example:
          // a Search Update with sData "abc" followed by an AddCase Close shows the search box and
          // sets its text, then hides the Add Case button and unregisters its option.
          foreach (SiSListMenuItem element in items)
          {
            // Search
            if (element.eMenuItemFunction == SiEListMenuItemFunction.Search)
            {
              // Enumerate and Update both show the search box. If sData is null or an ignore
              // template, the current SearchText stays unchanged.
              if (element.eMsgAction == SiEMessageAction.Enumerate || element.eMsgAction == SiEMessageAction.Update)
              {
                SetCurrentValue(_isSearchVisibleProperty, true);
                SetCurrentValue(_searchTextEnabledProperty, element.isEnabled);
                if (element.sData != null)
                {
                  if (!SiSStringTemplates.IsIgnore(element.sData))
                  {
                    SetCurrentValue(_searchTextProperty, element.sData);
                    SetListVisibility();
                  }
                }
              }
              else if (element.eMsgAction.Equals(SiEMessageAction.Close))
              {
                // Close hides the search box, clears the text and re-evaluates list visibility.
                SetCurrentValue(_isSearchVisibleProperty, false);
                SetCurrentValue(_searchTextProperty, string.Empty);
                SetListVisibility();
              }

              // Runs for every Search item whatever its action, so the message always reflects the
              // latest SearchText, e.g. the empty string after Close.
              string noPatientsFoundText = (string.Format(SiCLanguageManager.TranslateString("IDS_NoPatientsFound", @""), SearchText));
              SetCurrentValue(_noPatientsFoundTextProperty, noPatientsFoundText);
              UpdateNoPatientFoundGridVisibility();
            }
            // Add Patient
            else if (element.eMenuItemFunction == SiEListMenuItemFunction.AddPatient)
            {
              SetButtonVisibilityAndEnabledState(element, _addPatientVisibilityProperty, _addPatientEnabledProperty, element.isVisible);
              // The context-bar option exists only while the item is Enumerate or Update and both
              // isVisible and isEnabled are true. A null flag fails the == true test, so in that
              // case the option is removed.
              if ((element.eMsgAction == SiEMessageAction.Enumerate || element.eMsgAction == SiEMessageAction.Update) &&
                  element.isVisible == true && element.isEnabled == true)
              {
                SiCContextBarManager.Instance.RegisterOption(element.eMenuItemFunction, new SiCRelayCommand(AddPatient));
              }
              else
              {
                SiCContextBarManager.Instance.UnregisterOption(element.eMenuItemFunction, null);
              }
            }
            // Reload Database
            else if (element.eMenuItemFunction == SiEListMenuItemFunction.ReloadDatabase)
            {
              // The reload buttons only change button state; no context-bar option is registered
              // for them.
              SetButtonVisibilityAndEnabledState(element, _reloadDatabaseVisibilityProperty, _reloadDatabaseEnabledProperty, element.isVisible);
            }
            // Reload Database (pending only)
            else if (element.eMenuItemFunction == SiEListMenuItemFunction.ReloadDatabasePending)
            {
              SetButtonVisibilityAndEnabledState(element, _reloadDatabasePendingVisibilityProperty, _reloadDatabasePendingEnabledProperty, element.isVisible);
            }
            // Add Case
            else if (element.eMenuItemFunction == SiEListMenuItemFunction.AddCase)
            {
              SetButtonVisibilityAndEnabledState(element, _addCaseVisibilityProperty, _addCaseEnabledProperty, element.isVisible);
              if ((element.eMsgAction == SiEMessageAction.Enumerate || element.eMsgAction == SiEMessageAction.Update) &&
                  element.isVisible == true && element.isEnabled == true)
              {
                SiCContextBarManager.Instance.RegisterOption(element.eMenuItemFunction, new SiCRelayCommand(AddCase));
              }
              else
              {
                SiCContextBarManager.Instance.UnregisterOption(element.eMenuItemFunction, null);
              }
            }
            // Add Video
            else if (element.eMenuItemFunction == SiEListMenuItemFunction.AddVideo)
            {
              SetButtonVisibilityAndEnabledState(element, _addVideoVisibilityProperty, _addVideoEnabledProperty, element.isVisible);
              if (!String.IsNullOrEmpty(element.sData) && !SiSStringTemplates.IsIgnore(element.sData))
              {
                SetCurrentValue(_addVideoDisabledToolTipProperty, element.sData);
              }
            }
            // Close
            else if (element.eMenuItemFunction == SiEListMenuItemFunction.Close)
            {
              // Passes true instead of element.isVisible, so an Enumerate or Update for Close
              // always shows the button; only a Close action hides it.
              SetButtonVisibilityAndEnabledState(element, _closeListVisibilityProperty, _closeListEnabledProperty, true);
            }
          }
        }
      }
    }

    /// <summary>
    /// For Enumerate and Update, non-null visibility and enabled values are copied and null leaves
    /// the current value. Close hides the button but keeps its enabled state. Any other action
    /// changes nothing and skips SetListVisibility.
    /// </summary>
    private void SetButtonVisibilityAndEnabledState(SiSListMenuItem element, DependencyProperty visibilityProperty, DependencyProperty enabledProperty, bool? isVisible)
    {
      if (element.eMsgAction == SiEMessageAction.Enumerate || element.eMsgAction == SiEMessageAction.Update)
      {
        if (isVisible != null)
        {
          SetCurrentValue(visibilityProperty, isVisible.Value);
        }
        if (element.isEnabled != null)
        {
          SetCurrentValue(enabledProperty, element.isEnabled.Value);
        }
        SetListVisibility();
      }
      else if (element.eMsgAction.Equals(SiEMessageAction.Close))
      {
        SetCurrentValue(visibilityProperty, false);
        SetListVisibility();
      }
    }

    /// <summary>
    /// Posts a list-menu selection with function Close, the same message shape that
    /// PostAddPatientOrAddCase uses.
    /// </summary>
    private void CloseSaveAs(object obj)
    {
      var close = new SiSMessageWFAListMenuSelectedData();
      close.eMenuItemFunction = SiEListMenuItemFunction.Close;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAListMenuSelectedLevel2(close));
    }

    /// <summary>
    /// Lazily creates one shared control. Controls created elsewhere, e.g. in XAML, are separate
    /// objects and are never returned here.
    /// </summary>
    public static SiCOrderSelection Instance
    {
      get
      {
        InitInstance();

        return instance;
      }
    }

    /// <summary>
    /// Internal so code in the assembly can create the shared control ahead of first use of
    /// Instance.
    /// </summary>
    internal static void InitInstance()
    {
      if (null == instance)
      {
        instance = new SiCOrderSelection();
      }
    }

    private static SiCOrderSelection instance = null;

    static SiCOrderSelection()
    {
      // Makes WPF look up the default style keyed by this type, which supplies the template
      // holding PART_PreviewMediaPlayer.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCOrderSelection), new FrameworkPropertyMetadata(typeof(SiCOrderSelection)));
    }

    /// <summary>
    /// Prüft, ob entweder im CustomerModel oder im CaseModel bearbeitet wird
    /// </summary>
    /// <returns></returns>
    public bool IsCustomerOrCaseEditing()
    {
      // Short-circuits, so CaseModel.IsEditing is read only when CustomerModel is not editing.
      return (CustomerModel.IsEditing || CaseModel.IsEditing);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      // Copying the handler first means an unsubscribe between the null check and the call cannot
      // cause a NullReferenceException.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }

    private void AddPatient(object obj)
    {
      PostAddPatientOrAddCase(SiEListMenuItemFunction.AddPatient);
    }

    private void AddCase(object obj)
    {
      PostAddPatientOrAddCase(SiEListMenuItemFunction.AddCase);
    }

    /// <summary>
    /// Add Patient and Add Case post the same selected-data message, differing only in
    /// eMenuItemFunction.
    /// </summary>
    private void PostAddPatientOrAddCase(SiEListMenuItemFunction listMenuItemFunction)
    {
      var addPatient = new SiSMessageWFAListMenuSelectedData();
      addPatient.eMenuItemFunction = listMenuItemFunction;
      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAListMenuSelectedLevel2(addPatient));
    }

    /// <summary>
    /// The "##CTRL##A" text is excluded just like an empty string. Examples: no customer items with
    /// SearchText "abc" gives Visible; no items with empty text gives Collapsed; three items give
    /// Collapsed whatever the text.
    /// </summary>
    public void UpdateNoPatientFoundGridVisibility()
    {
      //Wenn im CustomerModel keine Einträge angezeigt werden und im Suchen TextBox Text enthalten ist, dann soll "Keine Patienten gefunden" angezeigt werden. 
      if(CustomerModel.Items.Count == 0 &&
          !String.IsNullOrEmpty(SearchText) &&
          SearchText != "##CTRL##A")
      {
        SetCurrentValue(_noPatientsFoundGridVisibilityProperty, Visibility.Visible);
      }
      else
      {
        SetCurrentValue(_noPatientsFoundGridVisibilityProperty, Visibility.Collapsed);
      }
    }
  }
}
