/*
 * Clickable side-panel item whose click requests the opposite of the adapter's checked state, with
 * an unset state treated as unchecked, so a click then requests true.
 */
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System.Diagnostics.CodeAnalysis;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCToggleButtonViewModel :
        SiCClickableItemViewModel
    {
        public SiCToggleButtonViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
        }

        protected override bool? DetermineNewSelectionStatusAfterClick()
        {
            return !Adapter.IsChecked.GetValueOrDefault();
        }
    }
}
