/*
 * Concrete device info view model; its constructor runs the Initialize hook once, after the base
 * constructor.
 */
using VelleVan.Consts;

using SiCommonGUI;
using SiCommonGUI.Utilities.Data;

namespace SiCommonGUI.ViewModel.Data {
   public class SiCDeviceInfoViewModel: _SiCDeviceInfoViewModel {
      public SiCDeviceInfoViewModel() {
        Initialize();
      }
   }
}
