/*
 * Concrete view model for material processing: it adds only a constructor, which chains to the
 * base and then calls Initialize.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public class SiCMaterialProcessingViewModel: _SiCMaterialProcessingViewModel
	{
		public SiCMaterialProcessingViewModel()
			: base()
		{
			Initialize();
		}
	}
}
