using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.CustomControls;
using FenraNo.Commands;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Presenter zur Konfiguration der WFA Server
    /// </summary>
    [TemplatePart(Name = _patientDBPathTextBoxName, Type = typeof(SiCTextBox))]
    [TemplatePart(Name = _blankDBPathTextBoxName, Type = typeof(SiCTextBox))]
    [TemplatePart(Name = _toolDBPathTextBoxName, Type = typeof(SiCTextBox))]
    public class SiCTilePresenterServerConfigOptions : SiCTilePresenterItemControl
    {
        /// <summary>
        /// Name of the TextBox to enter the path for local patient database with dockbar communication
        /// </summary>
        private const String _patientDBPathTextBoxName = "PART_PatientDBPath";
        /// <summary>
        /// Name of the TextBox to enter the path for blank database with dockbar communication
        /// </summary>
        private const String _blankDBPathTextBoxName = "PART_BlankDBPath";
        /// <summary>
        /// Name of the TextBox to enter the path for the tool database with dockbar communication
        /// </summary>
        private const String _toolDBPathTextBoxName = "PART_ToolDBPath";

        private readonly RoutedUICommand _openFileDialogCommand =
            new RoutedUICommand("OpenDialog", "OpenFileDialogCommand", typeof(SiCTilePresenterServerConfigOptions));

        /// <summary>
        /// This holds the last server name taken from an incoming message. It is used to suppress
        /// echoing that same name back as a user change.
        /// </summary>
        private string _selectedEvvovikServerFromMessage;

        private SiCTextBox _patientDBPathTextBox;
        private SiCTextBox _blankDBPathTextBox;
        private SiCTextBox _toolDBPathTextBox;

        private CommandBinding _openFileDialogCommandBinding;

        #region Properties

        #region IsLocalDBChecked
        /// <summary>
        /// Dependency Property for the info if the RadioButton Local Patient Database is Checked.
        /// </summary>
        public static readonly DependencyProperty IsLocalDBCheckedProperty = DependencyProperty.Register(
            "IsLocalDBChecked", typeof(bool),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(false, IsLocalDBCheckedPropertyChanged));

        /// <summary>
        /// Check Zustand des RadioButtons der Local Patient Database
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Check Zustand des RadioButtons der Local Patient Database")]
        public bool IsLocalDBChecked
        {
            get { return (bool)GetValue(IsLocalDBCheckedProperty); }
            set { SetValue(IsLocalDBCheckedProperty, value); }
        }

        private static void IsLocalDBCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            bool isChecked = (bool)args.NewValue;

            SiCTilePresenterServerConfigOptions c = (sender as SiCTilePresenterServerConfigOptions);
            if (c != null && isChecked)
            {
                //if value hasn't been updated we will send data on checked event
                if (!c.SelectedRadioButton.Equals(SiEDatabaseSelection.LocalStorageAndCache))
                {
                    // A send happens only when the flag turns true and SelectedRadioButton does
                    // not already name this option. When SelectedRadioButtonPropertyChanged sets
                    // the flag from an incoming value, the two already agree, so the change is not
                    // echoed back to the host.
                    c.WaitForBindingsAndSendMessage();
                }
            }
        }
        #endregion IsLocalDBChecked

        #region IsSidexisDBChecked

        /// <summary>
        /// Dependency Property for the info if the RadioButton Sidexis Database is Checked.
        /// </summary>
        public static readonly DependencyProperty IsSidexisDBCheckedProperty = DependencyProperty.Register(
            "IsSidexisDBChecked", typeof(bool),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(false, IsSidexisDBCheckedPropertyChanged));

        /// <summary>
        /// Check Zustand des RadioButtons Sidexis Database
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Check Zustand des RadioButtons Sidexis Database")]
        public bool IsSidexisDBChecked
        {
            get { return (bool)GetValue(IsSidexisDBCheckedProperty); }
            set { SetValue(IsSidexisDBCheckedProperty, value); }
        }

        private static void IsSidexisDBCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            bool isChecked = (bool)args.NewValue;

            SiCTilePresenterServerConfigOptions c = (sender as SiCTilePresenterServerConfigOptions);
            if (c != null && isChecked)
            {
                //if value hasn't been updated we will send data on checked event
                if (!c.SelectedRadioButton.Equals(SiEDatabaseSelection.UsingSidexisPatientDB))
                {
                    // This follows the same rule as the local database flag: a send happens only
                    // when the new check differs from SelectedRadioButton. This keeps a value set
                    // from outside from being sent back.
                    c.WaitForBindingsAndSendMessage();
                }
            }
        }
        #endregion IsSidexisDBChecked

        #region IsEvvovikServerChecked
        /// <summary>
        /// Dependency Property for the info if the RadioButton for the server database is Checked
        /// </summary>
        public static readonly DependencyProperty IsEvvovikServerCheckedProperty = DependencyProperty.Register(
            "IsEvvovikServerChecked", typeof(bool),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(false, IsEvvovikServerCheckedPropertyChanged));

        /// <summary>
        /// Check Zustand des RadioButtons Server
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Check Zustand des RadioButtons Contoso Server")]
        public bool IsEvvovikServerChecked
        {
            get { return (bool)GetValue(IsEvvovikServerCheckedProperty); }
            set { SetValue(IsEvvovikServerCheckedProperty, value); }
        }

        private static void IsEvvovikServerCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            bool isChecked = (bool)args.NewValue;

            SiCTilePresenterServerConfigOptions c = (sender as SiCTilePresenterServerConfigOptions);
            if (c != null && isChecked)
            {
                //if value hasn't been updated we will send data on checked event
                if (!c.SelectedRadioButton.Equals(SiEDatabaseSelection.UsingEvvovik_VALTARA_ServerPatientDB))
                {
                    // This follows the same rule as the other two flags: a send happens only for a
                    // check that SelectedRadioButton does not already reflect.
                    c.WaitForBindingsAndSendMessage();
                }
            }
        }
        #endregion

        #region SelectedRadioButton
        /// <summary>
        /// Dependency Property RadioButton Enum for controlling the checked state.
        /// </summary>
        public static readonly DependencyProperty SelectedRadioButtonProperty = DependencyProperty.Register(
            "SelectedRadioButton", typeof(SiEDatabaseSelection),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(default(SiEDatabaseSelection), SelectedRadioButtonPropertyChanged));

        /// <summary>
        /// RadioButton Enum zur Ansteuerung des Checkzustands.
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("RadioButton Enum zur Ansteuerung des Checkzustands.")]
        public SiEDatabaseSelection SelectedRadioButton
        {
            get { return (SiEDatabaseSelection)GetValue(SelectedRadioButtonProperty); }
            set { SetValue(SelectedRadioButtonProperty, value); }
        }

        private static void SelectedRadioButtonPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterServerConfigOptions c = (sender as SiCTilePresenterServerConfigOptions);
            if (c != null && args.NewValue != null)
            {
                // This only ever sets the matching flag to true and never clears the other two
                // flags. An enum value outside these three cases changes nothing. The enum value
                // is boxed, so NewValue is not null here.
                switch ((SiEDatabaseSelection)args.NewValue)
                {
                    case SiEDatabaseSelection.LocalStorageAndCache:
                        // SetCurrentValue changes the value without replacing any binding on the
                        // flag, so a bound RadioButton stays connected.
                        c.SetCurrentValue(IsLocalDBCheckedProperty, true);
                        break;
                    case SiEDatabaseSelection.UsingSidexisPatientDB:
                        c.SetCurrentValue(IsSidexisDBCheckedProperty, true);
                        break;
                    case SiEDatabaseSelection.UsingEvvovik_VALTARA_ServerPatientDB:
                        c.SetCurrentValue(IsEvvovikServerCheckedProperty, true);
                        break;
                    default:
                        break;
                }
            }

        }
        #endregion SelectedRadioButton

        #region EvvovikServerItems
        /// <summary>
        /// Dependency Property for a list of strings with EvvovikServerItems
        /// </summary>
        public static readonly DependencyProperty EvvovikServerItemsProperty = DependencyProperty.Register("EvvovikServerItems",
            typeof(List<string>), typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata()
        );

        /// <summary>
        /// Dictionary für Server Items
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Dictionary für Contoso Server Items")]
        public List<string> EvvovikServerItems
        {
            get { return (List<string>)GetValue(EvvovikServerItemsProperty); }
            set { SetValue(EvvovikServerItemsProperty, value); }
        }
        #endregion EvvovikServerItems
 
        #region EvvovikServerItemsInput
        /// <summary>
        /// Dependency Property for a list of SiSConfigServerInfo with information from wfa, to generate the
        /// stringcollection for the combobox the selection status to preselect and the visbility to show or hide them
        /// </summary>
        public static readonly DependencyProperty EvvovikServerItemsInputProperty = DependencyProperty.Register(
            "EvvovikServerItemsInput", typeof(List<SiSConfigServerInfo>),
            typeof(SiCTilePresenterServerConfigOptions), new FrameworkPropertyMetadata(EvvovikServerItemsInputPropertyChanged)
        );

        /// <summary>
        /// Verarbeitung der Nachrichten mit Serveritems
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Verarbeitung der Nachrichten mit Serveritems")]
        public List<SiSConfigServerInfo> EvvovikServerItemsInput
        {
            get { return (List<SiSConfigServerInfo>)GetValue(EvvovikServerItemsInputProperty); }
            set { SetValue(EvvovikServerItemsInputProperty, value); }
        }

        private static void EvvovikServerItemsInputPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterServerConfigOptions element = (sender as SiCTilePresenterServerConfigOptions);
            List<SiSConfigServerInfo> newItems = (List<SiSConfigServerInfo>)args.NewValue;

            if (newItems != null && element != null)
            {
                List<String> evvovikServerItems = ExtractNamesFromConfigServerInfoList(newItems);
                element.SetCurrentValue(EvvovikServerItemsProperty, evvovikServerItems);   
                // The selected server is applied later, at Loaded priority, after the new item
                // list has been set on EvvovikServerItems. Deferring it lets the item list update
                // before the selection refers to one of its entries.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                {
                    // The field is recorded before the property is set, so that
                    // SelectedEvvovikServerPropertyChanged sees an equal value and does not send
                    // this selection straight back to the host. A null isVisible counts as visible
                    // here. If no item is both selected and visible, the result is null, and a
                    // null selection never triggers a send.
                    element._selectedEvvovikServerFromMessage = newItems.FirstOrDefault(item => item.isSelected == true && item.isVisible != false)?.m_sServerName;
                    element.SetCurrentValue(SelectedEvvovikServerProperty, element._selectedEvvovikServerFromMessage);
                }));
            }
        }

        #endregion EvvovikServerItemsInput

        #region SelectedEvvovikServer		
        /// <summary>
        /// Dependency Property for if the info which server has been selected in the server combobox
        /// </summary>
        public static readonly DependencyProperty SelectedEvvovikServerProperty = DependencyProperty.Register(
            "SelectedEvvovikServer",
            typeof(string),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(default(string), SelectedEvvovikServerPropertyChanged)
        );

        /// <summary>
        /// Selektiertes Item der Server ComboBox
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Selektiertes Item der Contoso Server ComboBox")]
        public string SelectedEvvovikServer
        {
            get { return (string)GetValue(SelectedEvvovikServerProperty); }
            set { SetValue(SelectedEvvovikServerProperty, value); }
        }

        private static void SelectedEvvovikServerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterServerConfigOptions c = (sender as SiCTilePresenterServerConfigOptions);
            string selectedServer = args.NewValue as string;
            //only send data if the selection was changed by the user and not by an incoming message
            if (c != null && selectedServer != null && !selectedServer.Equals(c._selectedEvvovikServerFromMessage))
            {
                c._selectedEvvovikServerFromMessage = null;
                c.WaitForBindingsAndSendMessage();
            }
        }
        #endregion SelectedEvvovikServer

        #region IsAttachedToSelection
        /// <summary>
        /// Dependency Property for getting and setting if the Browse button
        /// should be visible only for the local database.
        /// </summary>
        public static readonly DependencyProperty IsAttachedToSelectionProperty = DependencyProperty.Register(
            "IsAttachedToSelection", typeof(bool),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Gibt an, ob der FileDialog-Button im Footer von der Auswahl des LocalDB-RadioButton abhängig sein soll oder nicht.
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Gibt an, ob der FileDialog-Button im Footer von der Auswahl des LocalDB-RadioButton abhängig sein soll oder nicht.")]
        public bool IsAttachedToSelection
        {
            get { return (bool)GetValue(IsAttachedToSelectionProperty); }
            set { SetValue(IsAttachedToSelectionProperty, value); }
        }
        #endregion IsAttachedToSelection

        #region PatientDBPathText
        /// <summary>
        /// Dependency Property for the patient database text box.
        /// </summary>
        public static readonly DependencyProperty PatientDBPathTextProperty = DependencyProperty.Register(
            "PatientDBPathText", typeof(string),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Pfad für Local Storage and Cache
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Pfad für Local Storage and Cache")]
        public string PatientDBPathText
        {
            get { return (string)GetValue(PatientDBPathTextProperty); }
            set { SetValue(PatientDBPathTextProperty, value); }
        }
        #endregion PatientDBPathText

        #region BlankDBPathText
        /// <summary>
        /// Dependency Property for the blank database text box.
        /// </summary>
        public static readonly DependencyProperty BlankDBPathTextProperty = DependencyProperty.Register(
            "BlankDBPathText", typeof(string),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Pfad zur Blank Database
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Pfad zur Blank Database")]
        public string BlankDBPathText
        {
            get { return (string)GetValue(BlankDBPathTextProperty); }
            set { SetValue(BlankDBPathTextProperty, value); }
        }
        #endregion BlankDBPathText

        #region ToolDBPathText
        /// <summary>
        /// Dependency Property for the tool database text box.
        /// </summary>
        public static readonly DependencyProperty ToolDBPathTextProperty = DependencyProperty.Register(
           "ToolDBPathText", typeof(string),
           typeof(SiCTilePresenterServerConfigOptions),
           new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Pfad zur Instrumentendatenbank
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Pfad zur Instrumentendatenbank")]
        public string ToolDBPathText
        {
            get { return (string)GetValue(ToolDBPathTextProperty); }
            set { SetValue(ToolDBPathTextProperty, value); }
        }
        #endregion ToolDBPathText

        #region DefaultPathButton
        /// <summary>
        /// Dependency Property for the patient database default path.
        /// </summary>
        public static readonly DependencyProperty DefaultPathPatientDBProperty = DependencyProperty.Register(
            "DefaultPathPatientDB", typeof(string),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Default Pfad.
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Default Pfad.")]
        public string DefaultPathPatientDB
        {
            get { return (string)GetValue(DefaultPathPatientDBProperty); }
            set { SetValue(DefaultPathPatientDBProperty, value); }
        }

        /// <summary>
        /// Dependency Property for the blank database default path.
        /// </summary>
        public static readonly DependencyProperty DefaultPathBlankDBProperty = DependencyProperty.Register(
            "DefaultPathBlankDB", typeof(string),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Default Pfad.
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Default Pfad.")]
        public string DefaultPathBlankDB
        {
            get { return (string)GetValue(DefaultPathBlankDBProperty); }
            set { SetValue(DefaultPathBlankDBProperty, value); }
        }

        /// <summary>
        /// Dependency Property for the tool database default path.
        /// </summary>
        public static readonly DependencyProperty DefaultPathToolDBProperty = DependencyProperty.Register(
            "DefaultPathToolDB", typeof(string),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Default Pfad.
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Default Pfad.")]
        public string DefaultPathToolDB
        {
            get { return (string)GetValue(DefaultPathToolDBProperty); }
            set { SetValue(DefaultPathToolDBProperty, value); }
        }

        #endregion DefaultPathButton

        #region Visibility
        /// <summary>
        /// Dependency Property for the visibility of the database selection section.
        /// </summary>
        public static readonly DependencyProperty DatabaseSelectionVisibilityProperty = DependencyProperty.Register(
            "DatabaseSelectionVisibility", typeof(Visibility),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Sichtbarkeit der Patientendatenbankauswahl (Radiobuttons)
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Sichtbarkeit der Patientendatenbankauswahl (Radiobuttons)")]
        public Visibility DatabaseSelectionVisibility
        {
            get { return (Visibility)GetValue(DatabaseSelectionVisibilityProperty); }
            set { SetValue(DatabaseSelectionVisibilityProperty, value); }
        }


        /// <summary>
        /// Dependency Property for the visibility of the local database path section.
        /// </summary>
        public static readonly DependencyProperty LocalDBPathVisibilityProperty = DependencyProperty.Register(
            "LocalDBPathVisibility", typeof(Visibility),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Sichtbarkeit des lokalen Datenbankpfads
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Sichtbarkeit des lokalen Datenbankpfads")]
        public Visibility LocalDBPathVisibility
        {
            get { return (Visibility)GetValue(LocalDBPathVisibilityProperty); }
            set { SetValue(LocalDBPathVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency Property for the visibility of the blank database path section.
        /// </summary>
        public static readonly DependencyProperty BlankDBVisibilityProperty = DependencyProperty.Register(
            "BlankDBVisibility", typeof(Visibility),
            typeof(SiCTilePresenterServerConfigOptions),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Sichtbarkeit des Blank Database-Abschnitts
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Sichtbarkeit des Blank Database-Abschnitts")]
        public Visibility BlankDBVisibility
        {
            get { return (Visibility)GetValue(BlankDBVisibilityProperty); }
            set { SetValue(BlankDBVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency Property for the visibility of the tool database path section.
        /// </summary>
        public static readonly DependencyProperty ToolDBVisibilityProperty = DependencyProperty.Register(
           "ToolDBVisibility", typeof(Visibility),
           typeof(SiCTilePresenterServerConfigOptions),
           new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Sichtbarkeit der Pfadauswahl für die Instrumentendatenbank
        /// </summary>
        [Browsable(true)]
        [Category("Contoso")]
        [Description("Sichtbarkeit der Pfadauswahl für die Instrumentendatenbank")]
        public Visibility ToolDBVisibility
        {
            get { return (Visibility)GetValue(ToolDBVisibilityProperty); }
            set { SetValue(ToolDBVisibilityProperty, value); }
        }
        #endregion Visibility

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Presenterconstructor
        /// </summary>
        public SiCTilePresenterServerConfigOptions()
        {
            // An empty list is set so that the combobox has a list to bind to before the first
            // server message arrives.
            EvvovikServerItems = new List<string>();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            // This command's getter is private, so the command is reachable only through bindings
            // or from inside this class.
            SetDefaultPathCommand = new SiCRelayCommand(DoSetDefaultPath);


            // The product fixes which sections are visible. For a product not listed here, the
            // registered defaults apply: the selection and local path sections are shown, and the
            // blank and tool database sections are hidden. These local values take precedence over
            // style setters.
            switch (SiCApplicationInformationManager.Instance.Product)
            {
                case EProduct.Software:
                    DatabaseSelectionVisibility = Visibility.Visible;
                    LocalDBPathVisibility = Visibility.Visible;
                    BlankDBVisibility = Visibility.Visible;
                    ToolDBVisibility = Visibility.Collapsed;
                    break;
                case EProduct.DB:
                    DatabaseSelectionVisibility = Visibility.Collapsed;
                    LocalDBPathVisibility = Visibility.Visible;
                    BlankDBVisibility = Visibility.Visible;
                    ToolDBVisibility = Visibility.Collapsed;
                    break;
                case EProduct.DBHttp:
                    DatabaseSelectionVisibility = Visibility.Collapsed;
                    LocalDBPathVisibility = Visibility.Collapsed;
                    BlankDBVisibility = Visibility.Visible;
                    ToolDBVisibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

        }
        #endregion Constructor

        #region Commands

        #region OpenFileDialogCommand
        /// <summary>
        /// Gets the command to open the FileDialog
        /// </summary>
        public RoutedUICommand OpenFileDialogCommand
        {
            get { return _openFileDialogCommand; }
        }

        private void CanDoOpenFileDialogCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;

            // Only the parameter "BrowseButton" is gated. While IsAttachedToSelection is true,
            // that button is enabled only when the local database is checked, and every other
            // parameter can always execute.
            if (e.Parameter.Equals("BrowseButton") && IsAttachedToSelection)
            {
                e.CanExecute = IsLocalDBChecked;
            }
        }

        private void DoOpenFileDialogCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that is not a string is passed on as null.
            OpenFileDialog(e.Parameter as string);
        }
        #endregion OpenFileDialogCommand

        #region SetDefaultPathCommand
        public FenraNo.Commands.SiCRelayCommand SetDefaultPathCommand { private get; set; }
        private void DoSetDefaultPath(object item)
        {
            string databaseType = item as string; 
            // Unknown keys and non-string parameters are ignored. Each recognised key copies its
            // default path into the matching field and then reports it to the host.
            if (databaseType != null)
            {
                if ("DefaultPatientDatabase".Equals(databaseType))
                {
                    // SetCurrentValue keeps any binding on the path property in place while the
                    // value changes.
                    this.SetCurrentValue(PatientDBPathTextProperty, DefaultPathPatientDB);
                    WaitForBindingsAndSendMessage();
                }
                else if ("DefaultBlankDatabase".Equals(databaseType))
                {
                    this.SetCurrentValue(BlankDBPathTextProperty, DefaultPathBlankDB);
                    WaitForBindingsAndSendMessage();
                }
                else if ("DefaultToolDatabase".Equals(databaseType))
                {
                    this.SetCurrentValue(ToolDBPathTextProperty, DefaultPathToolDB);
                    WaitForBindingsAndSendMessage();
                }               
            }
        }
        #endregion SetDefaultPathCommand

        #endregion Commands

        #region Overrides

        /// <summary>
        /// Called if the control is loaded.
        /// </summary>
        /// <param name="sender">this element</param>
        /// <param name="e">Contains data about the event.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The binding is created on every load and removed on unload, so a control that is
            // reloaded does not collect duplicate bindings.
            _openFileDialogCommandBinding = new CommandBinding(
                OpenFileDialogCommand,
                DoOpenFileDialogCommand,
                CanDoOpenFileDialogCommand);
            CommandBindings.Add(_openFileDialogCommandBinding);

            // GetTemplateChild returns null when the template lacks a part or has not been applied
            // yet. A missing part is then simply skipped, and the handlers are attached only to
            // the parts that were found.
            _patientDBPathTextBox = GetTemplateChild(_patientDBPathTextBoxName) as SiCTextBox;
            if (_patientDBPathTextBox != null)
            {
                _patientDBPathTextBox.TextChanged += OnPathTextBoxTextChanged;
            }

            _blankDBPathTextBox = GetTemplateChild(_blankDBPathTextBoxName) as SiCTextBox;
            if (_blankDBPathTextBox != null)
            {
                _blankDBPathTextBox.TextChanged += OnPathTextBoxTextChanged;
            }

            _toolDBPathTextBox = GetTemplateChild(_toolDBPathTextBoxName) as SiCTextBox;
            if (_toolDBPathTextBox != null)
            {
                _toolDBPathTextBox.TextChanged += OnPathTextBoxTextChanged;
            }

        }

        /// <summary>
        /// Called if the control is unloaded.
        /// </summary>
        /// <param name="sender">this element</param>
        /// <param name="e">Contains data about the event.</param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The handlers attached in OnLoaded are detached here, so a later load does not attach
            // a second handler to the same text box.
            if (_openFileDialogCommandBinding != null)
            {
                CommandBindings.Remove(_openFileDialogCommandBinding);
            }

            if (_patientDBPathTextBox != null)
            {
                _patientDBPathTextBox.TextChanged -= OnPathTextBoxTextChanged;
            }
            if (_blankDBPathTextBox != null)
            {
                _blankDBPathTextBox.TextChanged -= OnPathTextBoxTextChanged;
            }
            if (_toolDBPathTextBox != null)
            {
                _toolDBPathTextBox.TextChanged -= OnPathTextBoxTextChanged;
            }
        }
        #endregion

        #region Private implementation
        /// <summary>
        /// Extract names from list of SiSConfigServerInfo
        /// </summary>
        /// <param name="newItems">List of SiSConfigServerInfo</param>
        /// <returns>List of Strings</returns>
        private static List<string> ExtractNamesFromConfigServerInfoList(List<SiSConfigServerInfo> newItems)
        {
            // The entries are applied in list order, so a later entry overrides an earlier one for
            // the same name. For example, the entries [Add A visible, Add B visible, Delete A]
            // give [B], and [Add A visible, Update A hidden] give an empty list. The result keeps
            // the order in which names first became visible.
            List<string> stringCollection = new List<string>();
            foreach (SiSConfigServerInfo item in newItems)
            {
                if (item.eMsgAction == SiEMessageAction.Add || item.eMsgAction == SiEMessageAction.Update || item.eMsgAction == SiEMessageAction.Insert)
                {
                    // A null isVisible is treated as hidden here. A hidden Add, Update or Insert
                    // entry removes the name, and List.Remove does nothing if the name is absent.
                    if(item.isVisible?? false)
                    {
                        // Duplicate visible entries for one name add it only once.
                        if (!stringCollection.Contains(item.m_sServerName))
                        {
                            stringCollection.Add(item.m_sServerName);
                        }
                    }
                    else
                    {
                        stringCollection.Remove(item.m_sServerName);
                    }
                }
                else if (item.eMsgAction == SiEMessageAction.Delete)
                {
                    if (stringCollection.Contains(item.m_sServerName))
                    {
                        stringCollection.Remove(item.m_sServerName);
                    }
                }
            }
            return stringCollection;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Check if  all bindings are updated before sending a message.
        /// This is necessary if two RadioButtons have to be switched.
        /// </summary>
        private void WaitForBindingsAndSendMessage()
        {
            //Dispatcher ensures that children have to done their binding updates
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                SendMessage();
            }), DispatcherPriority.Render);
        }

        /// <summary>
        /// Method to send a message over the unified Selection list messaging channel.
        /// </summary>
        private void SendMessage()
        {
            // The message carries this tile's SelectionListKey so that the receiver can tell which
            // selection list it came from.
            SiSMessageWFASelectionListData msg = new SiSMessageWFASelectionListData();               
                msg.m_ConfigOptionInfo = GenerateMessageData();
                msg.selectionListKey = SelectionListKey;
                SiCSelectionListManager.Instance.Send(msg);
        }

        /// <summary>
        /// Generates information about selected database for message.
        /// </summary>
        /// <returns>Message of selected Database</returns>
        private SiSConfigOptionInfo GenerateMessageData()
        {
            var configOptionInfo = new SiSConfigOptionInfo
            {
                m_eOption = SiEConfigOptions.ePatientDatabaseCurrentServer
            };

            // If more than one flag is true, the later checks win: the Sidexis database wins over
            // the server, and the server wins over local storage. If no flag is true, the default
            // SiEDatabaseSelection value is sent.
            if (IsLocalDBChecked)
            {
                configOptionInfo.m_ePatientDatabaseSelection = SiEDatabaseSelection.LocalStorageAndCache;
            }
            if (IsEvvovikServerChecked)
            {
                configOptionInfo.m_ePatientDatabaseSelection = SiEDatabaseSelection.UsingEvvovik_VALTARA_ServerPatientDB;
            }
            if (IsSidexisDBChecked)
            {
                configOptionInfo.m_ePatientDatabaseSelection = SiEDatabaseSelection.UsingSidexisPatientDB;
            }

            // update property so that it reflects the current selection
            SetCurrentValue(SelectedRadioButtonProperty, configOptionInfo.m_ePatientDatabaseSelection);

            // The server list is included only when a server name is set. With no server name,
            // m_ServerList is left as the initializer leaves it.
            if (SelectedEvvovikServer != null)
            {
                configOptionInfo.m_ServerList = new List<SiSConfigServerInfo>();
                var s = new SiSConfigServerInfo { isSelected = true, m_sServerName = SelectedEvvovikServer };
                configOptionInfo.m_ServerList.Add(s);
            }

            // All three paths are sent with every message, whatever change triggered it.
            configOptionInfo.m_sCustomData = PatientDBPathText;
            configOptionInfo.m_sCustomData2 = BlankDBPathText;
            configOptionInfo.m_sCustomData3 = ToolDBPathText;

            // blank db information toggles visibility
            configOptionInfo.m_bBlankDbVisible = (BlankDBVisibility == Visibility.Visible);

            return configOptionInfo;
        }

        /// <summary>
        /// Opens a folder browser dialog and updates the content field.
        /// </summary>
        /// <param name="parameter">The parameter indicating which path is to be set.</param>
        private void OpenFileDialog(string parameter)
        {
            // The dialog always opens at the patient database path, whichever of the three paths
            // is being browsed.
            System.Windows.Forms.FolderBrowserDialog fileDlg = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = SiCLanguageManager.TranslateString("IDS_SidexisDatabaseBrowse"),
                SelectedPath = PatientDBPathText
            };

            // Cancel leaves all three paths unchanged and sends nothing. Clearing SelectedPath has
            // no effect on the stored properties.
            if (System.Windows.Forms.DialogResult.Cancel == fileDlg.ShowDialog())
            {
                fileDlg.SelectedPath = "";
            }
            else
            {
                // The parameter picks which path receives the folder. A parameter that matches
                // none of the three names changes nothing and sends nothing.
                if (parameter.Equals("BrowsePatientDatabaseLocationButton"))
                {
                    SetCurrentValue(PatientDBPathTextProperty, fileDlg.SelectedPath);
                    WaitForBindingsAndSendMessage();
                }
                else if (parameter.Equals("BrowseBlankDatabaseLocationButton"))
                {
                    SetCurrentValue(BlankDBPathTextProperty, fileDlg.SelectedPath);
                    WaitForBindingsAndSendMessage();
                }
                else if (parameter.Equals("BrowseToolDatabaseLocationButton"))
                {
                    SetCurrentValue(ToolDBPathTextProperty, fileDlg.SelectedPath);
                    WaitForBindingsAndSendMessage();
                }
            }
        }

        /// <summary>
        /// Event handler for the TextChanged event of the path text box.
        /// </summary>
        /// <param name="sender">sender this element</param>
        /// <param name="e">Contains state information and event data.</param>
        private void OnPathTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SiCTextBox t = sender as SiCTextBox;
            if (t != null)
            {
                // The name of the sending text box picks the target property, so the template
                // parts must keep their PART_ names.
                if (_patientDBPathTextBoxName.Equals(t.Name))
                {
                    SetCurrentValue(PatientDBPathTextProperty, t.Text);
                }

                else if (_blankDBPathTextBoxName.Equals(t.Name))
                {
                    SetCurrentValue(BlankDBPathTextProperty, t.Text);
                }
                else if (_toolDBPathTextBoxName.Equals(t.Name))
                {
                    SetCurrentValue(ToolDBPathTextProperty, t.Text);
                }
                // A message is queued on every text change, which means one message per keystroke.
                // This also happens when the sender's name matches none of the three parts.
                WaitForBindingsAndSendMessage();

            }
        }
        #endregion
    }
}
