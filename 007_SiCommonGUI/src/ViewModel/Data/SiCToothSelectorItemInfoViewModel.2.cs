/*
 * Concrete tooth-selector item view model whose constructor calls Initialize once the base
 * constructor completes.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using System.Windows;
	using VelleVan.Consts;

	public class SiCToothSelectorItemInfoViewModel : _SiCToothSelectorItemInfoViewModel
	{
		public SiCToothSelectorItemInfoViewModel()
			: base()
		{
			Initialize();
		}
	}
}
