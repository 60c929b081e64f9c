/*
 * Switches order selection to SiEOrderSelectionViewMode.inLabMode; every other order selection
 * setting stays at its default.
 */
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Configuration
{
    internal class SiCOrderSelectionConfigurationInLab : SiCOrderSelectionConfigurationDefault
    {
        public override SiEOrderSelectionViewMode OrderSelectionViewMode => SiEOrderSelectionViewMode.inLabMode;
    }
}
