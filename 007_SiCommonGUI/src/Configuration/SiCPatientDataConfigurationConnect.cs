namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// ConfigurationClass that can be adapted depending on the current product.
    /// </summary>
    internal class SiCPatientDataConfigurationConnect : SiCPatientDataConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool IsDateSelectorVisible => true;

        /// <inheritdoc/>
        public override bool ShowMandatoryIndicators => true;

        /// <inheritdoc/>
        public override bool ShowPreviewMediaPlayerOnTopOfPatientList => true;
    }
}
