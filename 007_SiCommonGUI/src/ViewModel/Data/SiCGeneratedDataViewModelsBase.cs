using VelleVan.Consts;
using SiCommonGUI.Manager;
using SiCommonGUI.Model.Data;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Base class for all the viewsodels of the generated facade classes
    /// </summary>
    public class SiCGeneratedDataViewModelsBase<T> : SiCModelBasedSelectionListItemViewModelBase<T> where T : SiSItemInfoBase
    {
        /// <summary>
        /// The visibility the item info last gave (IsVisible) as the message enum.
        /// </summary>
        public SiEVisibility CurrentVisibility => IsVisible ? SiEVisibility.SiE_VISIBILITY_TRUE : SiEVisibility.SiE_VISIBILITY_FALSE;
    }
}
