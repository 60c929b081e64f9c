/*
 * Concrete view model for main scene hints: its constructor runs the empty base constructor and
 * then calls the inherited Initialize hook.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public class SiCMainSceneHintInfoViewModel: _SiCMainSceneHintInfoViewModel
	{
		public SiCMainSceneHintInfoViewModel()
			: base()
		{
			Initialize();
		}
	}
}
