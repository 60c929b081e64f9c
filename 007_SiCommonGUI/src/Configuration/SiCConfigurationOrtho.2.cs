/*
 * Product configuration for Ortho. It replaces twelve sections with Ortho-specific objects; any
 * section not overridden here comes from SiCConfigurationDefault. Each override is a get-only
 * auto-property with an initializer, so its object is created once when this configuration is
 * constructed and the same instance is returned on every read.
 */
namespace SiCommonGUI.Configuration {
  internal class SiCConfigurationOrtho : SiCConfigurationDefault {
    public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationOrtho();

    public override SiIOrderSelectionConfiguration OrderSelectionConfiguration { get; } = new SiCOrderSelectionConfigurationOrtho();

    public override SiIDockIconPresenterConfiguration DockIconPresenterConfiguration { get; } = new SiCDockIconPresenterConfigurationOrtho();

    public override SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } = new SiCRegistryManagementConfigurationOrtho();

    public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationOrtho();

    public override SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationOrtho();

    public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationOrtho();

    /// <summary>
    /// This instance lives as long as the configuration, yet its auto-expand flag still follows
    /// theme changes because that flag is evaluated on each read.
    /// </summary>
    public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationOrtho();

    public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationOrtho();

    public override SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = new SiCFeatureHintsConfigurationOrtho();

    public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationOrtho();

    public override SiIAboutScreenConfiguration AboutScreenConfiguration { get; } = new SiCAboutScreenConfigurationOrtho();
  }
}
