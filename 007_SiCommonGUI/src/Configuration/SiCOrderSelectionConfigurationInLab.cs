using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// inLab specific implementation for the configuration interface for the OrderSelection
    /// </summary>
    internal class SiCOrderSelectionConfigurationInLab : SiCOrderSelectionConfigurationDefault
    {
        /// <inheritdoc/>
        public override SiEOrderSelectionViewMode OrderSelectionViewMode => SiEOrderSelectionViewMode.inLabMode;
    }
}
