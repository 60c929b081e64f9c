/*
 * Implements a templated patient input card with last-name and patient-id boxes, an input-mask
 * toggle, and a segmented control. The segmented control either applies the patient data or
 * requests a patient selection list. The constructor creates the card's own view model, which is
 * connected to the message handler on load and disconnected on unload. Text changes drive
 * ShowDuplicates: a deletion updates it at once, while a typed character restarts a short timer so
 * the update runs once typing pauses. Losing focus uses a looser rule. OnApplyTemplate finds the
 * parts, and the load and unload handlers remove and re-add their event handlers.
 */
namespace SiCommonGUI.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using VelleVan.Consts;

    using SiCommonGUI.ViewModel;
    using SiCommonGUI.Controls.Administration;

    using FenraNo.CustomControls;
    using FenraNo.Manager;

    using System.Windows.Threading;

    /// <summary>
    /// The constants below must match these declared part names, since GetTemplateChild looks the
    /// parts up by them.
    /// </summary>
    [TemplatePart(Name = "PART_txtLastName", Type = typeof(SiCPatientDataInputCardTextBox))]
    [TemplatePart(Name = "PART_txtPatientId", Type = typeof(SiCPatientDataInputCardTextBox))]
    [TemplatePart(Name = "PART_ToggleInputMask", Type = typeof(SiCImageToggleButton))]
    [TemplatePart(Name = "PART_PatientAndDuplicates", Type = typeof(SiCSegmentedControl))]
    public class SiCPatientDataInputCardControl : Control
    {
        private const string _txtLastNameName = "PART_txtLastName";
        private const string _txtPatientIdName = "PART_txtPatientId";
        private const string _toggleInputMaskName = "PART_ToggleInputMask";
        private const string _patientAndDuplicatesName = "PART_PatientAndDuplicates";
        /// <summary>
        /// Milliseconds; e.g. keystrokes at 0, 200 and 350 ms each restart the timer, which then
        /// fires once at 750 ms.
        /// </summary>
        private const int _textChangeDelay = 400;

        private SiCPatientDataInputCardTextBox _txtLastName;
        private SiCPatientDataInputCardTextBox _txtPatientId;
        private SiCImageToggleButton _toggleInputMask;
        private SiCSegmentedControl _patientAndDuplicates;
        private DispatcherTimer _timerTextChanged;
        /// <summary>
        /// One value serves both boxes: it holds the text of whichever box raised the last
        /// TextChanged, and the deletion check compares against it.
        /// </summary>
        private string _oldTextBoxValue = string.Empty;

        public SiCPatientDataInputCardControl() : base()
        {
             // A DataContext set from outside replaces this view model; the as-casts in the load,
             // unload and toggle handlers then yield null and skip their view-model steps.
             base.DataContext = new SiCPatientDataInputCardViewModel();
            this.Loaded += this.OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Default false; it is changed only by UpdateShowDuplicates.
        /// </summary>
        public static readonly DependencyProperty ShowDuplicatesProperty = DependencyProperty.Register("ShowDuplicates", typeof(bool), typeof(SiCPatientDataInputCardControl),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// ShowDuplicates
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Steuert ob die DuplicatesGrid sichtbar sein soll")]
        public bool ShowDuplicates
        {
            get { return (bool)GetValue(ShowDuplicatesProperty); }
            set
            {
                 SetValue(ShowDuplicatesProperty, value); }
        }

        static SiCPatientDataInputCardControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCPatientDataInputCardControl), new FrameworkPropertyMetadata(typeof(SiCPatientDataInputCardControl)));
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as SiCPatientDataInputCardViewModel;
            if (null != viewModel)
            {
                // Connects the view model while the control is in the tree; OnUnloaded disconnects
                // it.
                viewModel.ConnectToMessageHandler();
            }

            // Dispatch the text changed function after after a time delay. This will ensure the "clever" mapping, fetching
            // patients and all other stuff after a special chars only happens (in most cases) one time.
            _timerTextChanged = new DispatcherTimer(DispatcherPriority.Send);
            // Each load builds a new timer; until the first load the field is null and typing
            // cannot start a delayed update.
            _timerTextChanged.Interval = TimeSpan.FromMilliseconds(_textChangeDelay);
            _timerTextChanged.Tick += new EventHandler(this.TimerElapsed);

            // re-attach the part handlers that OnUnloaded detached (removal first avoids doubles)
            if (this._txtLastName != null)
            {
                this._txtLastName.TextChanged -= OnTextBoxTextChanged;
                this._txtLastName.TextChanged += OnTextBoxTextChanged;
                this._txtLastName.LostFocus -= OnTextBoxLostFocus;
                this._txtLastName.LostFocus += OnTextBoxLostFocus;
            }
            if (this._txtPatientId != null)
            {
                this._txtPatientId.TextChanged -= OnTextBoxTextChanged;
                this._txtPatientId.TextChanged += OnTextBoxTextChanged;
                this._txtPatientId.LostFocus -= OnTextBoxLostFocus;
                this._txtPatientId.LostFocus += OnTextBoxLostFocus;
            }
            if (this._patientAndDuplicates != null)
            {
                this._patientAndDuplicates.SelectionChanged -= this.OnTogglePatientAndDuplicates;
                this._patientAndDuplicates.SelectionChanged += this.OnTogglePatientAndDuplicates;
            }

            // check the input mask toggle whenever the control becomes visible
            this.IsVisibleChanged += OnIsVisibleChanged;
        }

        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this._txtLastName != null)
            {
                this._txtLastName.IsVisibleChanged -= OnIsVisibleChanged;
                this._txtLastName.TextChanged -= OnTextBoxTextChanged;
                this._txtLastName.LostFocus -= OnTextBoxLostFocus;
            }
            if (this._txtPatientId != null)
            {
                this._txtPatientId.TextChanged -= OnTextBoxTextChanged;
                this._txtPatientId.LostFocus -= OnTextBoxLostFocus;
            }
            // Removes the subscription that OnLoaded adds, so the next load does not stack a
            // second one.
            this.IsVisibleChanged -= OnIsVisibleChanged;

            var viewModel = this.DataContext as SiCPatientDataInputCardViewModel;
            if (null != viewModel)
            {
                viewModel.DisconnectFromMessageHandler();
            }

            if (this._patientAndDuplicates != null)
            {
                this._patientAndDuplicates.SelectionChanged -= this.OnTogglePatientAndDuplicates;
            }
        }

        // The Template containing the parts (NamedElements) that are required so that this control works as desired.
        // During this function call, the template is applied and we will have access to the desired elements in the template.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each as-cast yields null when a part is missing or of another type, and every later
            // use checks for null.
            this._txtLastName = GetTemplateChild(_txtLastNameName) as SiCPatientDataInputCardTextBox;
            this._txtPatientId = GetTemplateChild(_txtPatientIdName) as SiCPatientDataInputCardTextBox;
            this._toggleInputMask = GetTemplateChild(_toggleInputMaskName) as SiCImageToggleButton;
            this._patientAndDuplicates = GetTemplateChild(_patientAndDuplicatesName) as SiCSegmentedControl;

            if (this._txtLastName != null)
            {
                // Focuses the last-name box whenever it becomes visible, matching the
                // initial-focus rule below.
                this._txtLastName.IsVisibleChanged += this.OnLastNameIsVisibleChanged;
                this._txtLastName.TextChanged += OnTextBoxTextChanged;
                this._txtLastName.LostFocus += OnTextBoxLostFocus;

                if (this._txtLastName.IsVisible)
                {
                    // Set initial focus only when visible. Otherwise the Keyboard could appear without any input possibility.
                    this._txtLastName.Focus();
                }
            }
            if (this._txtPatientId != null) 
            {
                this._txtPatientId.TextChanged += OnTextBoxTextChanged;
                this._txtPatientId.LostFocus += OnTextBoxLostFocus;
            }
            if (this._patientAndDuplicates != null)
            {
                this._patientAndDuplicates.SelectionChanged += this.OnTogglePatientAndDuplicates;
            }
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as SiCPatientDataInputCardTextBox;
            if (textBox == null) return;

            // Passing false applies the looser rule, so after leaving a box a single character in
            // either box shows duplicates.
            this.UpdateShowDuplicates(false);
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as SiCPatientDataInputCardTextBox;
            if (textBox == null) return;

            // Deletion example: "Mayer" to "Maye" updates at once and stays true under the
            // three-character rule; deleting on to "Ma" hides duplicates immediately.
            if (this._oldTextBoxValue.Length > textBox.Text.Length)
            {
                // User deletes text, update the patient list in any case
                this.UpdateShowDuplicates(true);
            }
            else
            {
                if (this._timerTextChanged != null)
                {
                    // Stop before Start resets the interval, so only the last keystroke in a burst
                    // triggers the update.
                    this._timerTextChanged.Stop();
                    // Start the timer to update the duplicates display
                    this._timerTextChanged.Start();
                }
            }
            this._oldTextBoxValue = textBox.Text;
        }

        #region visibility handling
        protected void OnLastNameIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            bool boolValue = (bool)args.NewValue;
            if (boolValue && this._txtLastName != null)
            {
                this._txtLastName.Focus();
            }
        }

        /// <summary>
        /// Only checks the toggle; becoming hidden leaves its state unchanged.
        /// </summary>
        protected void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            bool boolValue = (bool)args.NewValue;

            if (boolValue && this._toggleInputMask != null)
            {
                this._toggleInputMask.IsChecked = true;
            }
        }
        #endregion

        private void OnTogglePatientAndDuplicates(object sender, SelectionChangedEventArgs e)
        {
            var toggle = sender as SiCSegmentedControl;
            var inputCardViewModel = this.DataContext as SiCPatientDataInputCardViewModel;

            if (toggle !=null && inputCardViewModel != null)
            {
                // Index 0 applies the entered data through the view model. Index 1 requests the
                // configurable patient-name selection list with an empty patient. Any other index
                // does nothing.
                if (toggle.SelectedIndex == 0)
                {
                    inputCardViewModel.ApplyData();
                    return;
                }

                if(toggle.SelectedIndex == 1)
                {
                    var Message = new SiSMessageWFASelectionListData();

                    Message.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.e_ConfigurablePatientName);
                    Message.selectionClickType = SiESelectionClickType.e_selListClick;
                    Message.m_PatientInfo = new SiSPatient();

                    SelectionList.SiCSelectionListManager.Instance.Send(Message);
                }
            }
        }

        public bool IsSearchListButtonAvailable
        {
            // True exactly when the configuration does not request the alternative card structure.
            get { return !Managers.SiCConfigurationManager.Instance.Configuration.PatientDataConfiguration.ShowPatientDataInputCardWithAlternativeStructure; }
        }

        /// <summary>
        /// ShowDuplicates Logic
        /// </summary>
        /// <param name="IsTextChanged"></param>
        private void UpdateShowDuplicates(bool IsTextChanged)
        {
            // Both boxes are required; if either part is missing, ShowDuplicates keeps its current
            // value.
            if (this._txtLastName == null || this._txtPatientId == null) return;

            // While typing, duplicates are shown once at least 3 characters are input
            if (IsTextChanged)
            {
                // Example: last name "Mü" and an empty id give false, and "Mül" gives true.
                if (this._txtLastName.Text.Length >= 3 || this._txtPatientId.Text.Length >= 3)
                {
                    ShowDuplicates = true;
                }
                else
                {
                    ShowDuplicates = false;
                }
            }
            // Otherwise duplicates are shown as soon as any character is input
            else
            {
                if (this._txtLastName.Text.Length > 0 || this._txtPatientId.Text.Length > 0)
                {
                    ShowDuplicates = true;
                }
                else
                {
                    ShowDuplicates = false;
                }
            }
        }

        private void TimerElapsed(object sender, EventArgs e)
        {
            // Stopping here makes each timer start fire only once.
            this._timerTextChanged.Stop();
            this.UpdateShowDuplicates(true);
        }
    }
}
