/*
 * Concrete device info view model whose constructor runs the empty Initialize hook.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCDeviceInfoViewModel : _SiCDeviceInfoViewModel
    {
        public SiCDeviceInfoViewModel()
        {
            Initialize();
        }
    }
}
