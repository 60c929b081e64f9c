/*
 * Side panel item that adds no behaviour of its own and relies entirely on the base item view
 * model.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    internal class SiCMagnifierViewModel : SiCSidePanelItemViewModel
    {
        public SiCMagnifierViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }
    }
}
