/*
 * Concrete tooth selector view model whose constructor runs the Initialize hook.
 */
namespace SiCommonGUI.ViewModel.Data
{
	public class SiCToothSelectorItemInfoViewModel : _SiCToothSelectorItemInfoViewModel
	{
		public SiCToothSelectorItemInfoViewModel()
		{
			Initialize();
		}
	}
}
