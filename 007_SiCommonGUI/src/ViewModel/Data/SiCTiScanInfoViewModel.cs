/*
 * Concrete TiScan info view model; the constructor invokes Initialize after base construction.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using System.Windows;
	using VelleVan.Consts;

	public class SiCTiScanInfoViewModel : _SiCTiScanInfoViewModel
	{
		public SiCTiScanInfoViewModel()
			: base()
		{
			Initialize();
		}
	}
}
