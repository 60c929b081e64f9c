using FenraNo;

namespace SiCommonGUI.Configuration
{
    /// <inheritdoc/>
    internal class SiCConfigurationInLab : SiCConfigurationDefault
    {
        /// <inheritdoc/>
        public override SiISystemMenuConfiguration SystemMenuConfiguration { get; } = new SiCSystemMenuConfigurationInLab();

        /// <inheritdoc/>
        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationInLab();

        /// <inheritdoc/>
        public override SiIOrderSelectionConfiguration OrderSelectionConfiguration { get; } = new SiCOrderSelectionConfigurationInLab();

        /// <inheritdoc/>
        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationInLab();

        /// <inheritdoc/>
        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationInLab();

        /// <inheritdoc/>
        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationInLab();

        /// <inheritdoc/>
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationInLab();

        /// <inheritdoc/>
        public override SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = new SiCFeatureHintsConfigurationInLab();

        /// <inheritdoc/>
        public override SiIRestorationsConfiguration RestorationsConfiguration { get; } = new SiCRestorationsConfigurationInLab();

        /// <inheritdoc/>
        public override SiIDockIconPresenterConfiguration DockIconPresenterConfiguration { get; } = new SiCDockIconPresenterConfigurationInLab();

        /// <inheritdoc/>
        public override SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationInLab();
    }
}
