/*
 * Makes the Connect side panel use collapsing groups for indications and leaves the other side
 * panel options unchanged.
 */
using SiCommonGUI.Controls;
using SiCommonGUI.ViewModel;
using System.Windows.Controls;

namespace SiCommonGUI.Configuration
{
    internal class SiCSidePanelConfigurationConnect : SiCSidePanelConfigurationDefault
    {
        public override bool UseCollapsingGroupsInIndications => true;
    }
}
