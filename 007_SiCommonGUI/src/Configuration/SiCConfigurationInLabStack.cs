using FenraNo;

namespace SiCommonGUI.Configuration
{
    /// <inheritdoc/>
    internal class SiCConfigurationInLabStack : SiCConfigurationDefault
    {
        /// <inheritdoc/>
        public override SiISystemMenuConfiguration SystemMenuConfiguration { get; } = new SiCSystemMenuConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIDockIconPresenterConfiguration DockIconPresenterConfiguration { get; } = new SiCDockIconPresenterConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIStackDataConfiguration StackDataConfiguration { get; } = new SiCStackDataConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationInLabStack();

        /// <inheritdoc/>
        public override SiIRestorationsConfiguration RestorationsConfiguration { get; } = new SiCRestorationsConfigurationInLabStack();
    }
}
