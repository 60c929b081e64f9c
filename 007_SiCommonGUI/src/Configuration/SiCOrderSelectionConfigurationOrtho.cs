/*
 * Ortho order selection: the same as the default, but with the CERECOrthoMode view mode.
 */
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Configuration
{
    internal class SiCOrderSelectionConfigurationOrtho : SiCOrderSelectionConfigurationDefault
    {
        public override SiEOrderSelectionViewMode OrderSelectionViewMode => SiEOrderSelectionViewMode.CERECOrthoMode;
    }
}
