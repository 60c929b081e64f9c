/*
 * Returns a new premium-CAM side panel positioner for every request, passing the options and
 * selection target straight through, in place of the default positioner.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.Configuration
{
    internal class SiCSidePanelConfigurationPremiumStack : SiCSidePanelConfigurationDefault
    {
        #region UI

        public override SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget)
        {
            return new SiCSidePanelPositionerForCerecPremiumCAM(options, selectionTarget);
        }

        #endregion UI
    }
}
