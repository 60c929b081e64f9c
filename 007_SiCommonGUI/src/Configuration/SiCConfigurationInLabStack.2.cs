/*
 * Selects the section configurations for InLabStack, replacing eight sections of
 * SiCConfigurationDefault with InLabStack variants that are built once at construction and shared
 * on every read.
 */
using SiCommonGUI.Configuration.Overlay;

namespace SiCommonGUI.Configuration
{
    internal class SiCConfigurationInLabStack : SiCConfigurationDefault
    {
        public override SiISystemMenuConfiguration SystemMenuConfiguration { get; } =
            new SiCSystemMenuConfigurationInLabStack();

        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } =
            new SiCHeaderBarConfigurationInLabStack();

        public override SiIStackDataConfiguration StackDataConfiguration { get; } =
            new SiCStackDataConfigurationInLabStack();

        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } =
            new SiCStepMenuConfigurationInLabStack();

        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } =
            new SiCPatientDataConfigurationInLabStack();

        public override SiISidePanelConfiguration SidePanelConfiguration { get; } =
            new SiCSidePanelConfigurationInLabStack();

        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationInLabStack();

        /// <summary>
        /// This active corner variant holds the seven-entry job and stack menu. It does not derive
        /// from the InLab one, so a change to an entry both menus share must be made in both
        /// classes.
        /// </summary>
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } =
            new SiCActiveCornerConfigurationInLabStack();
    }
}
