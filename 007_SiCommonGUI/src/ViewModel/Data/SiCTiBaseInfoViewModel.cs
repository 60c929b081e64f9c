/*
 * Concrete TiBase info view model; the constructor invokes Initialize after base construction.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using System.Windows;
	using VelleVan.Consts;

	public class SiCTiBaseInfoViewModel : _SiCTiBaseInfoViewModel
	{
		public SiCTiBaseInfoViewModel()
			: base()
		{
			Initialize();
		}
	}
}
