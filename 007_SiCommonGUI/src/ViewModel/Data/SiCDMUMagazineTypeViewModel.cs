/*
 * Concrete magazine type view model that calls Initialize when constructed.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCDMUMagazineTypeViewModel : _SiCDMUMagazineTypeViewModel
    {
        public SiCDMUMagazineTypeViewModel()
        {
            Initialize();
        }
    }
}
