/*
 * Assembles the PrepCheck product configuration from ten PrepCheck-specific sections on top of
 * SiCConfigurationDefault; the parameter, feature-hints and user-notification sections are not
 * overridden and so come from the default. As in the Ortho configuration, each section is built
 * once, when this object is constructed, and the same instance is returned on every read.
 */
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.SelectionList;
using System.Windows;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Public, unlike most of the section classes it instantiates, so code outside this assembly
    /// can create it.
    /// </summary>
    public class SiCConfigurationPrepCheck : SiCConfigurationDefault
    {
        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationPrepCheck();
        public override SiIOrderSelectionConfiguration OrderSelectionConfiguration { get; } = new SiCOrderSelectionConfigurationPrepCheck();
        public override SiIDockIconPresenterConfiguration DockIconPresenterConfiguration { get; } = new SiCDockIconPresenterConfigurationPrepCheck();
        public override SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } = new SiCRegistryManagementConfigurationPrepCheck();
        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationPrepCheck();

        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationPrepCheck();
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationPrepCheck();

        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationPrepCheck();

        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationPrepCheck();

        public override SiIAboutScreenConfiguration AboutScreenConfiguration { get; } = new SiCAboutScreenConfigurationPrepCheck();
    }
}
