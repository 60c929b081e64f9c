/*
 * Ortho side panel settings. The first two scale with the primary screen width, read again on
 * every access. Disabled close buttons are collapsed and articulator legend check boxes are
 * hidden.
 */
using System.Windows;

namespace SiCommonGUI.Configuration
{
    internal partial class SiCSidePanelConfigurationOrtho : SiCSidePanelConfigurationDefault
    {
        public override bool AdjustLegendForSmallResolution => SystemParameters.PrimaryScreenWidth <= 1280;

        /// <summary>
        /// Uses the same 1280 boundary as the line above. A 1280-wide screen gets 260 and the
        /// adjusted legend; a 1281-wide screen gets 285 and no adjustment.
        /// </summary>
        public override double DockAreaWidth => SystemParameters.PrimaryScreenWidth > 1280 ? 285 : 260;

        public override bool CollapseDisabledSidePanelCloseButtons => true;

        public override bool HideArticulatorLegendCheckBoxes => true;
    }
}
