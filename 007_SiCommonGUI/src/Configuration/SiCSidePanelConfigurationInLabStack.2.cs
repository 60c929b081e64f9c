/*
 * Sets the InLabStack side panel dock area width to 375 and drops the blurred background. Each
 * call to GetPositioner creates a new SiCSidePanelPositionerForInLabCAM, passing the options and
 * selection target through unchanged.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.Configuration
{
    internal class SiCSidePanelConfigurationInLabStack : SiCSidePanelConfigurationDefault
    {
        public override double DockAreaWidth => 375;

        public override bool HasBlurredBackground => false;

        public override SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options,
            SiESelectionTarget selectionTarget)
        {
            return new SiCSidePanelPositionerForInLabCAM(options, selectionTarget);
        }
    }
}
