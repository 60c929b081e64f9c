/*
 * Concrete stack view model whose constructor calls the Initialize hook of its base.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public class SiCStackAdditionalInfoViewModel : _SiCStackAdditionalInfoViewModel
	{
		public SiCStackAdditionalInfoViewModel() 
		{
			Initialize();
		}
	}
}
