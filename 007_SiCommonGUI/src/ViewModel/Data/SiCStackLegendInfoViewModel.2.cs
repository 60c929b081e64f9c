/*
 * Makes the legend view model creatable; each new instance immediately runs Initialize.
 */
namespace SiCommonGUI.ViewModel.Data
{
    public class SiCStackLegendInfoViewModel : _SiCStackLegendInfoViewModel
    {
        public SiCStackLegendInfoViewModel()
        {
            this.Initialize();
        }
    }
}
