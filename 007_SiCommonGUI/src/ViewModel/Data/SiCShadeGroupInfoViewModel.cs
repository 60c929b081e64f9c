/*
 * Concrete shade-group view model whose constructor runs the Initialize hook.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public class SiCShadeGroupInfoViewModel : _SiCShadeGroupInfoViewModel
	{
		public SiCShadeGroupInfoViewModel() 
		{
			Initialize();
		}
	}
}
