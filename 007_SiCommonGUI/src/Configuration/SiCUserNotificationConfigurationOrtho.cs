/*
 * Ortho user notification settings turn IsSingleButtonInMessageBoxDefault off; everything else is
 * inherited.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCUserNotificationConfigurationOrtho : SiCUserNotificationConfigurationDefault
    {
        public override bool IsSingleButtonInMessageBoxDefault => false;
    }
}
