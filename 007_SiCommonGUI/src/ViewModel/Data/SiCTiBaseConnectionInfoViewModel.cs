/*
 * Concrete TiBase connection view model whose constructor calls the Initialize hook once base
 * construction finishes.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using System.Windows;
	using VelleVan.Consts;

	public class SiCTiBaseConnectionInfoViewModel : _SiCTiBaseConnectionInfoViewModel
	{
		public SiCTiBaseConnectionInfoViewModel()
			: base()
		{
			Initialize();
		}
	}
}
