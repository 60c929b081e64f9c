/*
 * Binds the generic tool-aid adapter base to SiSToolAidItemInfo, giving the factory a concrete
 * adapter to construct for that type.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// Adapter for a SiSToolAidItemInfo item.
    /// </summary>
    public class SiCToolAidItemInfoAdapterViewModel :
        SiCToolAidItemInfoAdapterViewModel<SiSToolAidItemInfo>
    {
        public SiCToolAidItemInfoAdapterViewModel(SiSToolAidItemInfo itemInfo) : base(itemInfo)
        {
        }
    }
}
