using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Default Implementation for the sidepanel.
    /// Returns the values for the inLabStack product
    /// </summary>
    internal class SiCSidePanelConfigurationInLabStack : SiCSidePanelConfigurationDefault
    {
        /// <inheritdoc/>
        public override double DockAreaWidth => 375;

        /// <inheritdoc/>
        public override bool HasBlurredBackground => false;

        /// <inheritdoc/>
        public override SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget)
        {
            // A new positioner is created on each call, and options and selection target are
            // passed on unchanged.
            return new SiCSidePanelPositionerForInLabCAM(options, selectionTarget);
        }

        /// <inheritdoc/>
        public override bool AreMillExportElementsAsTextOnlyRadioButtons => false;
    }
}
