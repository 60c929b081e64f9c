/*
 * Clickable side panel item view model that adds nothing to its base and passes the adapter
 * straight through.
 */
using System.Windows;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Controls.SelectionList;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCIconButtonViewModel : SiCClickableItemViewModel
    {

        #region Constructor
        public SiCIconButtonViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
		{
		}
		#endregion
	}
}
