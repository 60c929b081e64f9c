/*
 * Overrides the milling-completed sound settings. The sound starts activated, and no sound plays
 * once the user deactivates it.
 */
using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCUserNotificationConfigurationCerec : SiCUserNotificationConfigurationDefault
	{
		#region settings

		public override bool IsMillingCompletedSoundInitialActivated => true;

		public override bool PlaySoundWhenMillingCompletedSoundIsDeactivated => false;
		#endregion settings
	}
}
