/*
 * Side-panel item for a legend bar that adds no properties or behaviour and only hands its adapter
 * to the base class.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	public class SiCLegendBarViewModel : SiCSidePanelItemViewModel
	{
        #region Constructor

        public SiCLegendBarViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
	    {
	    }

        #endregion
        
	}
}
