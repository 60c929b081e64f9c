/*
 * Gathers the section configurations for Connect: eleven sections of SiCConfigurationDefault are
 * overridden with Connect variants, and every other section is inherited unchanged. Each override
 * is a get-only auto-property with an initializer, so its object is created once when the
 * configuration is constructed. The same instance is then returned on every read, unlike the
 * expression-bodied menus, which rebuild on each read.
 */
using SiCommonGUI.Configuration.Overlay;

namespace SiCommonGUI.Configuration
{
    internal class SiCConfigurationCerecConnect : SiCConfigurationDefault
    {
        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } =
            new SiCHeaderBarConfigurationConnect();

        /// <summary>
        /// The InLab and InLabStack configurations keep the default registry management section;
        /// only this one swaps it.
        /// </summary>
        public override SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } =
            new SiCRegistryManagementConfigurationConnect();

        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationConnect();

        public override SiIParameterConfiguration ParameterConfiguration { get; } =
            new SiCParameterConfigurationConnect();

        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationConnect();

        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } =
            new SiCActiveCornerConfigurationConnect();

        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } =
            new SiCPatientDataConfigurationConnect();

        public override SiISidePanelConfiguration SidePanelConfiguration { get; } =
            new SiCSidePanelConfigurationConnect();

        public override SiIAcquireControlConfiguration AcquireControlConfiguration { get; } =
            new SiCAcquireControlConfigurationConnect();
        
        public override SiIFirstStartDialogConfiguration FirstStartDialogConfiguration { get; } =
            new SiCFirstStartDialogConfigurationConnect();

        public override SiIAboutScreenConfiguration AboutScreenConfiguration { get; } =
            new SiCAboutScreenConfigurationConnect();
    }
}
