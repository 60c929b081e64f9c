/*
 * Concrete shade-colour view model whose constructor runs the Initialize hook.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public class SiCShadeColorInfoViewModel : _SiCShadeColorInfoViewModel
	{
		public SiCShadeColorInfoViewModel() 
		{
			Initialize();
		}
	}
}
