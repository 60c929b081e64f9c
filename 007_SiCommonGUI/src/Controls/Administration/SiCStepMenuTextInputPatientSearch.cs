namespace SiCommonGUI.Controls.Administration
{
    using System.Windows;
    using VelleVan;
    using SiCommonGUI.Controls.StepMenu;
    using FenraNo;
    using FenraNo.CustomControls;
    using FenraNo.Manager;

    /// <summary>
    /// Representing a step menu text input patient search control
    /// </summary>
    public class SiCStepMenuTextInputPatientSearch : SiCStepMenuTextInputBase
    {
        /// <summary>
        /// Static initializer
        /// </summary>
        static SiCStepMenuTextInputPatientSearch()
        {
            // Makes the theme look up a style keyed to this type, not the SiCStepMenuTextInputBase
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStepMenuTextInputPatientSearch), new FrameworkPropertyMetadata(typeof(SiCStepMenuTextInputPatientSearch)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCStepMenuTextInputPatientSearch"/> class.
        /// </summary>
        public SiCStepMenuTextInputPatientSearch()
        {
            // The watermark follows the localized "IDS_SearchPatient" string. The bind result is
            // discarded, so an unresolved key leaves the watermark at its default.
            _ = SiCLanguageManager.BindDependencyProperty("IDS_SearchPatient", this, SiCStepMenuTextInputBase.WaterMarkTextProperty);
        }

        /// <summary>
        /// Sends a message
        /// </summary>
        /// <param name="content">Message content</param>
        protected override void SendMessage(string content)
        {
            // Entered text is posted as a patient search message.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPatientSearchLevel2(content));
        }
    }
}
