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

    }
}
