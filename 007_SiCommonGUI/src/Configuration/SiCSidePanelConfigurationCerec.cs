/*
 * Adapts the side panel for this variant. Most members are constants. The dock width depends on
 * the active control style, and the legend adjustment depends on the primary screen width, both
 * read at call time. Positioning is handed to a variant-specific positioner that is created for
 * each request.
 */
namespace SiCommonGUI.Configuration
{
    using System.Windows;

    using VelleVan.Consts;
    
    using SiCommonGUI.ViewModel;
    using SiCommonGUI.ViewModel.SidePanel;

    using FenraNo;

    internal class SiCSidePanelConfigurationCerec : SiCSidePanelConfigurationDefault
    {
        public override bool LegendInfo_AddColor => true;

        public override bool UseCollapsingGroupsInIndications => true;

        public override double DockAreaWidth
        {
            // 320 units in the dark control style tested here and 265 otherwise. The style is read
            // on every get, so a style change takes effect at the next access.
            get => SiCThemeSettings.CurrentControlStyle == EControlStyle.CerecDark ? 320 : 265;
        }

        #region Public Methods and Operators

        public override Visibility MinimizeButtonVisibility(bool CanBeMinimized, bool isBagelToolsInManualCorrelation, bool isExportNextSteps)
        {
            // Visible when the panel can be minimized or the bagel tools are in manual
            // correlation, otherwise collapsed. Example: (false, true, false) gives Visible.
            return CanBeMinimized || isBagelToolsInManualCorrelation ? Visibility.Visible : Visibility.Collapsed;
        }

        public override bool HasBlurredBackground
        {
            get
            {
                return false;
            }
        }

        public override SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget)
        {
            // A new positioner is built on each call from the given options and selection target;
            // nothing is cached.
            return new SiCSidePanelPositionerForCerec(options, selectionTarget);
        }

        public override bool OpenViewOptionsInCompactMode
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the i scanbody type for ti base needed in case details.
        /// </summary>
        public override bool IsScanbodyTypeForTiBaseNeededInCaseDetails
        {
            get
            {
                return false;
            }
        }

        public override bool ShowManufacturingDevicesAsStatusRadioButtons
        {
            get
            {
                return true;
            }
        }

        public override bool AreAbutmentsAndImplantsAllBasedOnTiBase
        {
            get
            {
                return true;
            }
        }

        public override bool AdjustLegendForSmallResolution
        {
            get
            {
                // PrimaryScreenWidth is in device-independent units and is read on each get. A
                // screen 1280 units wide or narrower gets the adjusted legend; a screen 1366 units
                // wide does not.
                return SystemParameters.PrimaryScreenWidth <= 1280;
            }
        }

        public override bool CollapseDisabledSidePanelCloseButtons
        {
            get
            {
                return true;
            }
        }
        #endregion
    }
}
