// Generated code
namespace SiCommonGUI.ViewModel.Data
{
	public class SiCRestorationElementSelectorInfoViewModel: _SiCRestorationElementSelectorInfoViewModel
	{
		public SiCRestorationElementSelectorInfoViewModel()
		{
			// Runs the Initialize hook once for each instance, when the object is constructed.
			Initialize();
		}
	}
}
