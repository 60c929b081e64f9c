/*
 * Derives a legend-info view model whose constructor runs the inherited Initialize step.
 */
using VelleVan.ViewModel.Data;

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCStackLegendInfoViewModel : _SiCStackLegendInfoViewModel
    {
        public SiCStackLegendInfoViewModel() : base()
        {
            // Runs only after the base constructor has finished.
            Initialize();
        }
    }

}
