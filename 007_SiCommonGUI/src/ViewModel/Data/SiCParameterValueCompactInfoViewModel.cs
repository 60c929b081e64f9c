/*
 * Concrete view model for compact parameter values; its constructor runs Initialize, so setup
 * happens as soon as the object is created.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
public abstract partial class _SiCParameterValueCompactInfoViewModel : SiCGeneratedDataViewModelsBase<SiSParameterValueCompactInfo>
{
#region Installation methods

#endregion // Installation methods
}

public class SiCParameterValueCompactInfoViewModel : _SiCParameterValueCompactInfoViewModel
{
    public SiCParameterValueCompactInfoViewModel()
    {
        Initialize();
    }
}

}
