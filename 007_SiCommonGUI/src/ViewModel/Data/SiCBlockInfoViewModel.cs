/*
 * Concrete block-info view model whose only job is to call Initialize once on construction.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCBlockInfoViewModel : _SiCBlockInfoViewModel {
        
        public SiCBlockInfoViewModel() {
            this.Initialize();
        }
    }
}
