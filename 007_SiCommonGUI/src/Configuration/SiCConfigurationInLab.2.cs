/*
 * Selects the section configurations for InLab. Eight sections of SiCConfigurationDefault are
 * replaced by InLab variants, each created once at construction and reused on every read, while
 * all other sections, including the header bar, fall back to the default.
 */
using SiCommonGUI.Configuration.Overlay;

namespace SiCommonGUI.Configuration
{
    internal class SiCConfigurationInLab : SiCConfigurationDefault
    {
        public override SiISystemMenuConfiguration SystemMenuConfiguration { get; } =
            new SiCSystemMenuConfigurationInLab();

        public override SiISidePanelConfiguration SidePanelConfiguration { get; } =
            new SiCSidePanelConfigurationInLab();

        public override SiIOrderSelectionConfiguration OrderSelectionConfiguration { get; } =
            new SiCOrderSelectionConfigurationInLab();

        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationInLab();

        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } =
            new SiCPatientDataConfigurationInLab();

        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationInLab();

        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } =
            new SiCActiveCornerConfigurationInLab();
        
        /// <summary>
        /// Pairs with SiCFeatureHintsConfigurationInLab, whose CanShowFeatureHints is always true;
        /// the Connect and InLabStack configurations leave this section at its default.
        /// </summary>
        public override SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = 
            new SiCFeatureHintsConfigurationInLab();
        
    }
}
