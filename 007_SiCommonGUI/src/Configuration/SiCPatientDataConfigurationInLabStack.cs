namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// ConfigurationClass that can be adapted depending on inlabStack settings
    /// </summary>
    internal class SiCPatientDataConfigurationInLabStack : SiCPatientDataConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool IsDateSelectorVisible => false;
    }
}
