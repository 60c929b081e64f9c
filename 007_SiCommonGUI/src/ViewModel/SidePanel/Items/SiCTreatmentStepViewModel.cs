/*
 * Clickable item type that the staging content keeps in its visible item list rather than among
 * its buttons.
 */
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System.Windows;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    internal class SiCTreatmentStepViewModel : SiCClickableItemViewModel
    {
        #region Constructor
        public SiCTreatmentStepViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
        }
        #endregion
    }
}
