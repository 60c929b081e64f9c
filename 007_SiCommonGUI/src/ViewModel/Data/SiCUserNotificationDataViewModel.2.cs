/*
 * Concrete user-notification view model; the constructor invokes Initialize after base
 * construction.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
	public class SiCUserNotificationDataViewModel: _SiCUserNotificationDataViewModel
	{
		public SiCUserNotificationDataViewModel() : base()
		{
			Initialize();
		}
	}
}
