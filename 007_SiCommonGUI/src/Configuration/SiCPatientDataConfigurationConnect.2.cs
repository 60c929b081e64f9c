namespace SiCommonGUI.Configuration
{
    internal class SiCPatientDataConfigurationConnect : SiCPatientDataConfigurationDefault
    {
        /// <summary>
        /// The connected edition shows both the date selector and the mandatory field markers.
        /// </summary>
        public override bool IsDateSelectorVisible => true;

        /// <summary>
        /// Gets a value indicating whether the mandatory-indicators are to be used or not
        /// </summary>
        public override bool ShowMandatoryIndicators => true;
    }
}
