namespace SiCommonGUI.Configuration
{
    /// <inheritdoc/>
    internal class SiCConfigurationCerecConnect : SiCConfigurationDefault
    {
        /// <inheritdoc/>
        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationConnect();

        /// <inheritdoc/>
        public override SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } = new SiCRegistryManagementConfigurationConnect();

        /// <inheritdoc/>
        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationConnect();

        /// <inheritdoc/>
        public override SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationConnect();

        /// <inheritdoc/>
        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationConnect();

        /// <inheritdoc/>
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationConnect();

        /// <inheritdoc/>
        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationConnect();

        /// <inheritdoc/>
        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationConnect();

        /// <inheritdoc/>
        public override SiIAcquireControlConfiguration AcquireControlConfiguration { get; } = new SiCAcquireControlConfigurationConnect();

        /// <inheritdoc/>
        public override SiIFirstStartDialogConfiguration FirstStartDialogConfiguration { get; } = new SiCFirstStartDialogConfigurationConnect();

        /// <inheritdoc/>
        public override SiIUserNotificationConfiguration UserNotificationConfiguration { get; } = new SiCUserNotificationConfigurationConnect();

        /// <inheritdoc/>
        public override SiIAboutScreenConfiguration AboutScreenConfiguration { get; } = new SiCAboutScreenConfigurationConnect();
    }
}
