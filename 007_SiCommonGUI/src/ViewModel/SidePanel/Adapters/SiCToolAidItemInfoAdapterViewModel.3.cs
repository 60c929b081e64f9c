/*
 * Closes the generic tool-aid adapter over SiSToolAidItemInfo, giving plain tool-aid items a
 * concrete adapter type.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCToolAidItemInfoAdapterViewModel : SiCToolAidItemInfoAdapterViewModel<SiSToolAidItemInfo>
    {
        public SiCToolAidItemInfoAdapterViewModel(SiSToolAidItemInfo itemInfo) : base(itemInfo)
        {
        }
    }
}
