/*
 * Ortho step menu settings: narrow states are allowed, the config close label shows when no other
 * step is visible, and the toolbar arrow shows only with a toolbar. Steps are adjusted at screen
 * widths of 1280 or less.
 */
using System.Windows;

namespace SiCommonGUI.Configuration
{
    internal class SiCStepMenuConfigurationOrtho : SiCStepMenuConfigurationDefault
    {
        public override bool AllowNarrowStates => true;

        public override bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible => true;

        public override bool ShowToolBarArrowOnlyWhenToolbar => true;

        /// <summary>
        /// Uses the same boundary as the Ortho side panel, so both adjust at the same screen
        /// widths.
        /// </summary>
        public override bool AdjustStepsForSmallResolution => SystemParameters.PrimaryScreenWidth <= 1280;
    }
}
