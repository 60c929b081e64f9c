/*
 * Side-panel item with no behaviour of its own; it only passes its adapter to the base item view
 * model.
 */
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	public class SiCHyperlinkTextBlockViewModel : SiCSidePanelItemViewModel
	{
        #region Constructor

        public SiCHyperlinkTextBlockViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
	    {
	    }

        #endregion
        
	}
}
