/*
 * Bundles the configuration for the premium stack variant. Only six areas are overridden, and
 * every other area falls back to the default configuration.
 */
using VelleVan;

namespace SiCommonGUI.Configuration
{
    internal class SiCConfigurationCerecPremiumStack : SiCConfigurationDefault
    {

        #region ConfigurationClasses

        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationPremiumStack();
        /// <summary>
        /// Stack data configuration is overridden here but not in the Cerec bundle; the class it
        /// points to enables message-queue patient search.
        /// </summary>
        public override SiIStackDataConfiguration StackDataConfiguration { get; } = new SiCStackDataConfigurationPremiumStack();
        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationPremiumStack();
        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationPremiumStack();
        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationPremiumStack();
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationPremiumStack();
        #endregion ConfigurationClasses
    }
}
