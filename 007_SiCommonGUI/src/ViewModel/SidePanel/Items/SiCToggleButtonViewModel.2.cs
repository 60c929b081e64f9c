/*
 * Clickable item whose click requests the opposite of the adapter's checked state; an unset (null)
 * state counts as unchecked, so the click selects.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCToggleButtonViewModel : SiCClickableItemViewModel
    {
        public SiCToggleButtonViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }

        protected override bool? DetermineNewSelectionStatusAfterClick()
        {
            return !Adapter.IsChecked.GetValueOrDefault();
        }
    }
}
