/*
 * Concrete scan-body one-piece view model whose constructor runs the Initialize hook.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public class SiCScanBodyOnePieceInfoViewModel : _SiCScanBodyOnePieceInfoViewModel
	{
		public SiCScanBodyOnePieceInfoViewModel() 
		{
			Initialize();
		}
	}
}
