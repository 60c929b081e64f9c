/*
 * Toggle button item whose click always requests the selected state, so clicking an already
 * selected radio button leaves it selected instead of toggling it off.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCRadioButtonViewModel: SiCToggleButtonViewModel
    {
        public SiCRadioButtonViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }

        protected override bool? DetermineNewSelectionStatusAfterClick()
        {
            return true;
        }
    }
}
