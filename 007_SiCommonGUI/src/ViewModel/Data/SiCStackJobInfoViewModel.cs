/*
 * Concrete stack job view model; its constructor runs Initialize after base construction.
 */
namespace SiCommonGUI.ViewModel.Data
{
    public class SiCStackJobInfoViewModel : _SiCStackJobInfoViewModel
    {
        public SiCStackJobInfoViewModel()
            : base()
        {
            this.Initialize();
        }
    }
}
