/*
 * Concrete TiBase company view model; the constructor calls the Initialize hook after the base
 * constructor.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using System.Windows;
	using VelleVan.Consts;

	public class SiCTiBaseCompanyInfoViewModel : _SiCTiBaseCompanyInfoViewModel
	{
		public SiCTiBaseCompanyInfoViewModel()
			: base()
		{
			Initialize();
		}
	}
}
