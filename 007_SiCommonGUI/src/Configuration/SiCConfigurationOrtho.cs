/*
 * Assembles the Ortho product configuration by overriding thirteen section properties of
 * SiCConfigurationDefault with the Ortho variant of each section. Each override is a get-only
 * auto-property with an initializer, so its section object is created once when this configuration
 * is constructed, and every later read returns that same instance. Sections not overridden here
 * keep whatever SiCConfigurationDefault supplies.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCConfigurationOrtho : SiCConfigurationDefault
    {
        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationOrtho();
        public override SiIOrderSelectionConfiguration OrderSelectionConfiguration { get; } = new SiCOrderSelectionConfigurationOrtho();
        public override SiIDockIconPresenterConfiguration DockIconPresenterConfiguration { get; } = new SiCDockIconPresenterConfigurationOrtho();
        public override SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } = new SiCRegistryManagementConfigurationOrtho();
        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationOrtho();
        public override SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationOrtho();
        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationOrtho();
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationOrtho();

        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationOrtho();

        public override SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = new SiCFeatureHintsConfigurationOrtho();

        /// <summary>
        /// Because each value is fixed at construction, a section cannot be exchanged later on the
        /// same configuration object; changing a section means changing its initializer.
        /// </summary>
        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationOrtho();

        public override SiIUserNotificationConfiguration UserNotificationConfiguration { get; } = new SiCUserNotificationConfigurationOrtho();

        public override SiIAboutScreenConfiguration AboutScreenConfiguration { get; } = new SiCAboutScreenConfigurationOrtho();
    }
}
