/*
 * Concrete material view model: its constructor runs the protected base constructor, then calls
 * the inherited, overridable Initialize hook once.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public class SiCMaterialViewModel: _SiCMaterialViewModel
	{
		public SiCMaterialViewModel()
			: base()
		{
			Initialize();
		}
	}
}
