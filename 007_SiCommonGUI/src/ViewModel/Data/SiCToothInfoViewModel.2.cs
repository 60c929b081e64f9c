/*
 * Concrete tooth info view model; the constructor invokes Initialize after base construction.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using System.Windows;
	using VelleVan.Consts;

	public class SiCToothInfoViewModel : _SiCToothInfoViewModel
	{
		public SiCToothInfoViewModel()
			: base()
		{
			Initialize();
		}
	}
}
