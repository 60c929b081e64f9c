/*
 * Concrete magazine view model whose constructor runs the empty Initialize hook.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCDMUMagazineViewModel : _SiCDMUMagazineViewModel
    {
        public SiCDMUMagazineViewModel()
        {
            Initialize();
        }
    }
}
