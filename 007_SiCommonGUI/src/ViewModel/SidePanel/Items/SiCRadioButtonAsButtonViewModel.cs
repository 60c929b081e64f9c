/*
 * Button-styled radio-button item that inherits everything from the radio-button view model and
 * adds nothing beyond forwarding the adapter.
 */
using System.Windows;

using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCRadioButtonAsButtonViewModel : SiCRadioButtonViewModel
    {
        #region Constructor

        public SiCRadioButtonAsButtonViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }

        #endregion
    }
}
