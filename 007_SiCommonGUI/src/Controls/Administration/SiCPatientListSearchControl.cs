namespace SiCommonGUI.Controls.Administration
{
    using System.Windows;
    using VelleVan;
    using FenraNo;
    using FenraNo.Manager;

    /// <summary>
    /// Representing a patient list search control
    /// </summary>
    public class SiCPatientListSearchControl : SiCStepMenuTextInputPatientSearch
    {
        /// <summary>
        /// The search text property
        /// </summary>
        public static readonly DependencyProperty searchTextProperty = DependencyProperty.Register("PatientSearchText", typeof(string), typeof(SiCStepMenuTextInputPatientSearch), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(PatientTextChanged)));

        /// <summary>
        /// Static initializer
        /// </summary>
        static SiCPatientListSearchControl()
        {
            FrameworkElement.DefaultStyleKeyProperty
              .OverrideMetadata(
                   typeof(SiCPatientListSearchControl),
                   new FrameworkPropertyMetadata(
                        typeof(SiCPatientListSearchControl)));
            // Overrides the input box max width to 1145 for this type only. The base class and
            // other subclasses keep their own default.
            SiCommonGUI.Controls.StepMenu.SiCStepMenuTextInputBase.InputBoxMaxWidthProperty.OverrideMetadata(
                typeof(SiCPatientListSearchControl),
                new FrameworkPropertyMetadata(1145.0));
        }

        /// <summary>
        /// Gets or sets the patient search text
        /// </summary>
        public string PatientSearchText
        {
            get { return (string)this.GetValue(searchTextProperty); }
            set { this.SetValue(searchTextProperty, value); }
        }

        /// <summary>
        /// PatientText field changed event
        /// </summary>
        /// <param name="sender">Occouring object</param>
        /// <param name="args">Event argument</param>
        private static void PatientTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCPatientListSearchControl me = sender as SiCPatientListSearchControl;
            // Before the template supplies InputTextBox, changes are not copied into InputText.
            // GetItemDataString still reads PatientSearchText directly. A null new value is
            // ignored, leaving the previous text.
            if ((me != null) && (me.InputTextBox != null) && (args.NewValue != null))
            {
                me.InputText = me.SetText((string)args.NewValue);
            }
        }

        /// <summary>
        /// Get current input text string
        /// </summary>
        /// <param name="refreshValueChanged">Ignored in this control</param>
        /// <returns>Current input text</returns>
        protected override string GetItemDataString(bool refreshValueChanged)
        {
            // The parameter is unused. The value comes from PatientSearchText rather than from
            // what was typed, and a null result from SetText is returned as an empty string, so
            // callers never receive null.
            return this.SetText(this.PatientSearchText) ?? string.Empty;
        }
    }
}
