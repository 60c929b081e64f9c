/*
 * Concrete restoration element selector view model whose constructor runs Initialize once at
 * creation.
 */
using VelleVan.Consts;




namespace SiCommonGUI.ViewModel.Data
{
public class SiCRestorationElementSelectorInfoViewModel : _SiCRestorationElementSelectorInfoViewModel
{
    public SiCRestorationElementSelectorInfoViewModel()
    {
        Initialize();
    }
}

}
