/*
 * Side-panel settings for InLab covering legend type, dock width, minimize-button visibility,
 * background blur, panel positioning, bridge folding in case details and the mill-export element
 * style.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel;
using System.Windows;

namespace SiCommonGUI.Configuration
{
    internal class SiCSidePanelConfigurationInLab : SiCSidePanelConfigurationDefault
    {
        public override SiELegendType LegendInfo_LegendType
        {
            // use color-blind-robust legend for InLab
            get { return SiELegendType.CB_Blue; }
        }

        public override double DockAreaWidth
        {
            get
            {
                return 375.0d;
            }
        }

        /// <summary>
        /// Collapses the button only when the panel cannot be minimized and isExportNextSteps is
        /// set; every other combination returns Visible. Example: CanBeMinimized false and
        /// isExportNextSteps false gives Visible.
        /// </summary>
        public override Visibility MinimizeButtonVisibility(bool CanBeMinimized, bool isBagelToolsInManualCorrelation, bool isExportNextSteps)
        {
            if ( !CanBeMinimized && isExportNextSteps )
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public override bool HasBlurredBackground
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a new InLab positioner on each call, built from the given options and selection
        /// target.
        /// </summary>
        public override SiCSidePanelPositioner GetPositioner( SiSSidePanelOptions options, SiESelectionTarget selectionTarget )
        {
            return new SiCSidePanelPositionerForInLab( options, selectionTarget );
        }

        public override bool AutomaticFoldOrUnfoldBridgesInCaseDetails
        {
            get
            {
                return false;
            }
        }
        public override bool AreMillExportElementsAsTextOnlyRadioButtons
        {
            get
            {
                return false;
            }
        }
    }
}
