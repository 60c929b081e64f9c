/*
 * Concrete notification view model whose constructor runs the Initialize hook.
 */
namespace SiCommonGUI.ViewModel.Data
{
	public class SiCUserNotificationDataViewModel : _SiCUserNotificationDataViewModel
	{
		public SiCUserNotificationDataViewModel()
		{
			Initialize();
		}
	}
}
