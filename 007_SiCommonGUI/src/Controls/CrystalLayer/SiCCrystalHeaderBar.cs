/*
 * Shows the current patient or stack in the window header and runs the header's corner-menu and
 * patient-edit commands. The constructor subscribes to patient and stack detail messages. Those
 * handlers turn each message into the text, tooltip, visibility and license values that the
 * template binds to through dependency properties. OnLoaded looks up the corner buttons and the
 * min/max/close canvas in the applied template, adds two command bindings and listens to main
 * window resizes. The left-corner command goes through ActivateMenu, which switches a top window
 * transformation on and off and records which corner opened it in _lastActiveMenu.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Interfaces;
using SiCommonGUI.Managers;
#endregion


namespace SiCommonGUI.Controls.CrystalLayer
{
	/// <summary>
	/// The class is responsible for handle crystal layer common functionality.
	/// </summary>
	[TemplatePart(Name= TemplatePartTopMinMaxCloseButtons , Type = typeof(Canvas))]
    public class SiCCrystalHeaderBar : Control
    {
		//Template Parts
		private const string TemplatePartTopMinMaxCloseButtons = "PART_TopMinMaxCloseButtons";

		/// <summary>
		/// Identifies which corner menu last opened the top transformation; ActivateMenu compares
		/// against it to decide between opening and closing.
		/// </summary>
		public enum SiEActiveCornerMenu
        {
            None,
            Left,
            Right
        }

        #region Member
        /// <summary>
        /// Starts at None, so the first ActivateMenu call for Left or Right always opens the top
        /// transformation.
        /// </summary>
        private SiEActiveCornerMenu _lastActiveMenu = SiEActiveCornerMenu.None;
        private Button _buttonLeft;
        private Button _buttonRight;
        /// <summary>
        /// Assigned by every patient message whose display type is Stack, Delete included, and read
        /// by the patient command's can-execute check and by the message it posts.
        /// </summary>
        private SiSPatient _patientdata;
        /// <summary>
        /// Keeps the last accepted stack message; the handler writes it, but nothing else in this
        /// class reads it.
        /// </summary>
        private SiSStackOrderInfo _stackdata;
        /// <summary>
        /// Held so that OnUnloaded can unsubscribe from the same window that OnLoaded subscribed
        /// to, even if the application's main window changes in between.
        /// </summary>
        private Window _mainWindow;

        // <summary>
        //    To enable validation in case of null value.
        // </summary>
        private SiSPatient _valdidatePatientdata = new SiSPatient();
		/// <summary>
		/// Resolved from the template in OnLoaded; stays null if the template has no such Canvas,
		/// and the resize handler checks for that before touching it.
		/// </summary>
		private Canvas canvasForTopMinMaxCloseButtons;
		#endregion

		#region Properties
		/// <summary>
		/// Enumeration definition of available Statements
		/// </summary>
		public enum SiEStylePatternHeaderBar
		{
			/// <summary>
			/// UndefinedValue.
			/// </summary>
			Default,
			/// <summary>
			/// Intended to be a condensed Version of the Header Bar.
			/// </summary>
			Narrow
		}
		/// <summary>
		/// DepSet for PhaseBar
		/// </summary>
		public static readonly DependencyProperty PhaseBarVisibilityProperty = DependencyProperty.Register(
			name: "PhaseBarVisibility",
			propertyType: typeof(Visibility),
			ownerType: typeof(SiCCrystalHeaderBar),
			typeMetadata: new FrameworkPropertyMetadata(Visibility.Visible)
			);

		/// <summary>
		/// Wrapper for access to the PhaseBarVisibility
		/// </summary>
		[Browsable(false)]
		[Category("Evvovik")]
		[Description("Gibt zurück oder setzt (privat) die Sichtbarkeit des Eingabefensters.")]
		public Visibility PhaseBarVisibility
		{
			get => (Visibility)GetValue(PhaseBarVisibilityProperty);
			set => SetValue(PhaseBarVisibilityProperty, value);
		}

		/// <summary>
		/// DepSet for Infos
		/// </summary>
		public static readonly DependencyProperty PatientOrStackInfoProperty = DependencyProperty.Register(
			name: "PatientOrStackInfo",
			propertyType: typeof(string),
			ownerType: typeof(SiCCrystalHeaderBar),
			typeMetadata: new FrameworkPropertyMetadata(string.Empty)
			);
		/// <summary>
		/// Wrapper for access to the PatientOrStackInfos
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt Patienten- oder Stacknamen und Datum aus")]
		public string PatientOrStackInfo
		{
			get => (string)GetValue(PatientOrStackInfoProperty);
			set => SetValue(PatientOrStackInfoProperty, value);
		}

		/// <summary>
		/// DepSet for Visibility
		/// </summary>
		public static readonly DependencyProperty DataVisibilityProperty = DependencyProperty.Register(
			name: "DataVisibility",
			propertyType: typeof(bool),
			ownerType: typeof(SiCCrystalHeaderBar),
			typeMetadata: new FrameworkPropertyMetadata(true)
			);
		/// <summary>
		/// Wrapper for access to show/hide PatientAndCase-Grid
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Zeigt oder versteckt PatientAndCase-Grid")]
		public bool DataVisibility
		{
			get => (bool)GetValue(DataVisibilityProperty);
			set => SetValue(DataVisibilityProperty, value);
		}

		/// <summary>
		/// DepSet for Opacity
		/// </summary>
		public static readonly DependencyProperty DataEnabledProperty = DependencyProperty.Register(
			name: "DataEnabled",
			propertyType: typeof(bool),
			ownerType: typeof(SiCCrystalHeaderBar),
			typeMetadata: new FrameworkPropertyMetadata(true)
			);
		/// <summary>
		/// Wrapper for access to the PatientName-Opacity
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt Opacity für Patientennamen an")]
		public bool DataEnabled
		{
			get => (bool)GetValue(DataEnabledProperty);
			set => SetValue(DataEnabledProperty, value);
		}

		/// <summary>
		/// DepSet for PatientOrCaseToolTip
		/// </summary>
		public static readonly DependencyProperty GridTooltipProperty = DependencyProperty.Register(
			name: "GridTooltip",
			propertyType: typeof(SiCCaseInfoToolTip),
			ownerType: typeof(SiCCrystalHeaderBar),
			typeMetadata: new FrameworkPropertyMetadata(null)
			);
		/// <summary>
		/// Wrapper for access to the GridToolTip.
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Tooltip für den PatientAndCase-Grid")]
		public SiCCaseInfoToolTip GridTooltip
		{
			get => (SiCCaseInfoToolTip)GetValue(GridTooltipProperty);
			set => SetValue(GridTooltipProperty, value);
		}

		/// <summary>
		/// DepSet for PatientOrCaseVisibility
		/// </summary>
		public static readonly DependencyProperty InfoVisibilityProperty = DependencyProperty.Register(
			name: "InfoVisibility",
			propertyType: typeof(bool),
			ownerType: typeof(SiCCrystalHeaderBar),
			typeMetadata: new FrameworkPropertyMetadata(true)
			);
		/// <summary>
		/// Wrapper for access to the showing/hiding of the Patient-Stack-Describer.
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Sichtbarkeit des Patienten-Stack-Textblocks")]
		public bool InfoVisibility
		{
			get => (bool)GetValue(InfoVisibilityProperty);
			set => SetValue(InfoVisibilityProperty, value);
		}

		/// <summary>
		/// DepSet for DataLicensed
		/// </summary>
		public static readonly DependencyProperty IsLicenseMissingProperty = DependencyProperty.Register(
			name: "IsLicenseMissing",
			propertyType: typeof(bool),
			ownerType: typeof(SiCCrystalHeaderBar),
			typeMetadata: new FrameworkPropertyMetadata(false)
			);
		/// <summary>
		/// Wrapper for access license requirement.
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt an, ob eine Lizenz fehlt.")]
		public bool IsLicenseMissing
		{
			get => (bool)GetValue(IsLicenseMissingProperty);
			set => SetValue(IsLicenseMissingProperty, value);
		}

		/// <summary>
		/// Wrapper for accessing Style information
		/// </summary>
		public static SiEStylePatternHeaderBar StylePattern => SiCConfigurationManager.Instance.Configuration.HeaderBarConfiguration.StylePatternHeaderBar;

		#endregion
		#region Ctor
		/// <summary>
		/// Standard constructor to init static properties.
		/// </summary>
		static SiCCrystalHeaderBar()
        {
            // Makes the control pick up the style keyed by its own type, so the template with the
            // named parts used below comes from the theme.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCrystalHeaderBar), new FrameworkPropertyMetadata(typeof(SiCCrystalHeaderBar)));
        }

        /// <summary>
        /// Default ctor to init component and subscribe events.
        /// </summary>
        public SiCCrystalHeaderBar()
        {
            // Template parts and command bindings are set up on load rather than in the
            // constructor, because the template is not applied yet at this point.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            // Both handlers are registered once per instance, for its whole lifetime; they are not
            // tied to Loaded or Unloaded.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPatientShowDetailsLevel2)).Register(new SiCAPIMessageHandler<SiSPatient>.MsgDelegate(PatientMessageArrived));
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIStackShowDetailsLevel2)).Register(new SiCAPIMessageHandler<SiSStackOrderInfo>.MsgDelegate(StackMessageArrived));
        }
        #endregion

        #region Message Handling
        /// <summary>
        /// Message event to update the header.
        /// </summary>
        /// <param name="data"></param>
        private void PatientMessageArrived(SiSPatient data)
        {
            // Messages for any display type other than Stack are ignored entirely, so they change
            // neither the stored patient nor any header property.
            if (SiEDisplayType.Stack != data.m_eDisplayType)
            {
                return;
            }

            // Stored before the action switch, so after a Delete the patient command can still
            // execute, with the deleted patient.
            _patientdata = data;

            switch (data.eMsgAction)
            {
                case SiEMessageAction.Add:
                case SiEMessageAction.Update:
                    ValidatePatientData(data);
                    // The text is built from the merged copy, not from the raw message, so fields
                    // that the message marks as ignored keep their previously shown values.
                    PatientOrStackInfo = Helpers.SiCPatientHelper.GetPatientInfoToDisplay(_valdidatePatientdata);
					// isVisible and isEnabled are read through .Value, so both must carry a value
					// on every Add or Update.
					DataVisibility = data.isVisible.Value;
					DataEnabled = data.isEnabled.Value;
					GridTooltip = new SiCCaseInfoToolTip(data);
                    InfoVisibility = true;
                    PhaseBarVisibility = Visibility.Visible;
					// Only the two explicit license states change IsLicenseMissing; for any other
					// value the flag keeps what an earlier message set.
					SiEExtendedLicense b = data.m_eExtendedLicense;
					if (SiEExtendedLicense.Needed == b)
					{
						IsLicenseMissing = true;
					}
					else if (SiEExtendedLicense.Available == b)
					{
						IsLicenseMissing = false;
					}
					break;

                // Clears everything an Add or Update set except DataVisibility and DataEnabled,
                // which keep their last values.
                case SiEMessageAction.Delete:
                    PatientOrStackInfo = string.Empty;
                    InfoVisibility = false;
                    PhaseBarVisibility = Visibility.Collapsed;
                    GridTooltip = null;
                    IsLicenseMissing = false;
                    break;
            }
        }

        /// <summary>
        /// Message event to update the header.
        /// </summary>
        /// <param name="data"></param>
        private void StackMessageArrived(SiSStackOrderInfo data)
        {
            // Same filter as the patient handler, but on the stack enum; only Stack display
            // messages pass.
            if (SiEStackDisplayType.Stack != data.m_eDisplayType)
            {
                return;
            }

            _stackdata = data;

            switch (data.eMsgAction)
            {
                case SiEMessageAction.Add:
                case SiEMessageAction.Update:
                    InfoVisibility = true;
                    // Overwrites whatever patient text is currently shown, so the header always
                    // shows the most recent patient or stack message.
                    PatientOrStackInfo = Helpers.SiCStackHelper.ShowStackInfo(data);
                    break;

                case SiEMessageAction.Delete:
                    PatientOrStackInfo = string.Empty;
                    InfoVisibility = false;
                    break;
            }
        }

        /// <summary>
        /// Helper method for preventing "ignore value or null".
        /// </summary>
        /// <param name="data"></param>
        private void ValidatePatientData(SiSPatient data)
        {
            // Merges field by field into the long-lived copy: a field flagged by IsIgnore keeps
            // the value from an earlier message. For example, an Update with last name "A"
            // followed by one whose last name is flagged leaves "A" in the copy.
            if (!SiSStringTemplates.IsIgnore(data.m_FirstName))
            {
                _valdidatePatientdata.m_FirstName = data.m_FirstName;
            }

            if (!SiSStringTemplates.IsIgnore(data.m_LastName))
            {
                _valdidatePatientdata.m_LastName = data.m_LastName;
            }

            if (!SiSStringTemplates.IsIgnore(data.m_DateOfBirth))
            {
                _valdidatePatientdata.m_DateOfBirth = data.m_DateOfBirth;
            }

            if (!SiSStringTemplates.IsIgnore(data.m_ExtId))
            {
                _valdidatePatientdata.m_ExtId = data.m_ExtId;
            }

            if (!SiSStringTemplates.IsIgnore(data.m_Dentist))
            {
                _valdidatePatientdata.m_Dentist = data.m_Dentist;
            }

            // The display type is copied unconditionally because it has no ignore marker, unlike
            // the string fields.
            _valdidatePatientdata.m_eDisplayType = data.m_eDisplayType;
        }
        #endregion
        #region Commands
        /// <summary>
        /// Created per instance and bound on Load; a template that binds to ButtonLeftCommand
        /// reaches DoButtonLeftCommand through the CommandBinding added in OnLoaded.
        /// </summary>
        private readonly RoutedUICommand _buttonLeftCommand = new RoutedUICommand("ButtonLeftCommand", "ButtonLeftCommand", typeof(SiCCrystalHeaderBar));
        /// <summary>
        /// Reference to the complete left corner menu button.
        /// </summary>
        public RoutedUICommand ButtonLeftCommand
        {
            get { return _buttonLeftCommand; }
        }
        /// <summary>
        /// CanExecued method for the left corner menu button.
        /// </summary>
        private void CanDoButtonLeftCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // The left corner button is always enabled; whether pressing it opens or closes the
            // menu is decided in ActivateMenu.
            e.CanExecute = true;
        }

        /// <summary>
        /// Execute method for the left corner menu button.
        /// </summary>
        private void DoButtonLeftCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Marks the event handled so that the routed command does not bubble further to
            // ancestor bindings.
            ActivateMenu(SiEActiveCornerMenu.Left);

            e.Handled = true;
        }

        /// <summary>
        /// Bound in OnLoaded together with the left command; its availability tracks _patientdata.
        /// </summary>
        private readonly RoutedUICommand _patientdataCommand = new RoutedUICommand("PatientdataCommand", "PatientdataCommand", typeof(SiCCrystalHeaderBar));
        /// <summary>
        /// Reference to the header bar patient data command which opens a patient edit dialog
        /// </summary>
        public RoutedUICommand PatientdataCommand
        {
            get { return _patientdataCommand; }
        }

        /// <summary>
        /// CanExecued method for the patient data button.
        /// </summary>
        private void CanDoPatientdataCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Stays disabled until the first Stack-type patient message has arrived.
            e.CanExecute = this._patientdata != null;
        }
        /// <summary>
        /// Execute method for the patient data button.
        /// </summary>
        private void DoPatientdataCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Only posts the request with the stored patient; any dialog opens in whoever handles
            // that message.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionPatientModifyStart(this._patientdata));
        }
        #endregion

        #region Commanding Interface
        /// <summary>
        /// Commanding interface
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The as-casts give null when a named element is missing or is not a Button, so the
            // getters below can return null.
            _buttonLeft = Template.FindName("ActiveCornerLeft", this) as Button;
            _buttonRight = Template.FindName("ActiveCornerRight", this) as Button;

			// Looked up by the name declared in the TemplatePart attribute on the class.
			canvasForTopMinMaxCloseButtons = Template.FindName(TemplatePartTopMinMaxCloseButtons, this) as Canvas;

			//Left Corner Menu
			CommandBindings.Add(new CommandBinding(
                command: ButtonLeftCommand,
                executed: DoButtonLeftCommand,
                canExecute: CanDoButtonLeftCommand));

            //Display Patient Data
            CommandBindings.Add(new CommandBinding(
                command: PatientdataCommand,
                executed: DoPatientdataCommand,
                canExecute: CanDoPatientdataCommand));

            // The subscription is stored and used only when an application with a main window
            // exists, for example not in a designer host without one.
            _mainWindow = Application.Current?.MainWindow;
            if (_mainWindow != null)
            {
                _mainWindow.SizeChanged += MainWindow_SizeChanged;
            }
        }

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			// Removes bindings built from the same command and handlers as those added in
			// OnLoaded.
			CommandBindings.Remove(new CommandBinding(
			   command: ButtonLeftCommand,
			   executed: DoButtonLeftCommand,
			   canExecute: CanDoButtonLeftCommand));

			CommandBindings.Remove(new CommandBinding(
				command: PatientdataCommand,
				executed: DoPatientdataCommand,
				canExecute: CanDoPatientdataCommand));

			// Unsubscribes from the window captured at load, matching the subscription made in
			// OnLoaded.
			if (_mainWindow != null)
			{
				_mainWindow.SizeChanged -= MainWindow_SizeChanged;
			}
		}

		private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			Window win = sender as Window;
			// The min/max/close canvas is only relevant for a borderless window, which draws no
			// system caption buttons of its own.
			if (win != null && win.WindowStyle == WindowStyle.None)
			{
				// For a borderless window without a system menu, the canvas keeps whatever
				// visibility it already had.
				if (canvasForTopMinMaxCloseButtons != null && SiCSystemMenuManager.Instance.HasSystemMenu)
				{
					canvasForTopMinMaxCloseButtons.Visibility = Visibility.Visible;
				}
			}
			else
			{
				// Any window with a standard style, or a sender that is not a Window, hides the
				// canvas.
				if (canvasForTopMinMaxCloseButtons != null)
				{
					canvasForTopMinMaxCloseButtons.Visibility = Visibility.Collapsed;
				}
			}
		}

		#endregion

		/// <summary>
		/// Method to get the left corner button
		/// </summary>
		/// <returns>Return the Button</returns>
		public Button GetLeftCornerButton()
        {
            return _buttonLeft;
        }

        /// <summary>
        /// Method to get the right corner button
        /// </summary>
        /// <returns>Return the Button</returns>
        public Button GetRightCornerButton()
        {
            return _buttonRight;
        }

        #region Corner Menu Action
        /// <summary>
        /// Switches the top transformation: pressing the same corner again while Top is active
        /// closes it, and None always closes it. For example, Left then Left gives Top, then None.
        /// Left then Right gives Top, then stays Top with Right recorded.
        /// </summary>
        public void ActivateMenu(SiEActiveCornerMenu menu)
        {
            // && binds tighter than ||, so this reads as (same menu and Top active) or menu is
            // None.
            if (menu == _lastActiveMenu && SiCUITransformationManager.Instance.GetActiveTransformation() == SiCUITransformationManager.SiEWindowTransformation.Top || menu == SiEActiveCornerMenu.None)
            {
                SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, false);
                _lastActiveMenu = SiEActiveCornerMenu.None;
                return;
            }

            // The transformation is requested before the background extension is located, so it is
            // applied even when that element is not found.
            SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.Top, false);

            Window mainWindow = Application.Current.MainWindow;

            // Looked up in the main window's template by name; the as-cast yields null if it is
            // absent or of another type.
            Controls.BackgroundExtensions.SiCBackgroundExtensionTop backExt = mainWindow.Template.FindName("BackgroundExtensionTop", mainWindow) as SiCommonGUI.Controls.BackgroundExtensions.SiCBackgroundExtensionTop;

            if (null != backExt)
            {
                // Forces the extension's template to be built right away so that it is ready when
                // the top transformation shows it.
                backExt.ApplyTemplate();
                // The corner is recorded only when the extension exists; otherwise _lastActiveMenu
                // stays unchanged and a second press of the same corner opens again instead of
                // closing.
                _lastActiveMenu = menu;
            }
        }
        #endregion
    }
}
