/*
 * Default dock icon settings, all off: the icon is not forced to be clickable, not disabled for an
 * active portal client, and not hidden when a config device is selected.
 */
namespace SiCommonGUI.Configuration
{
    public class SiCDockIconPresenterConfigurationDefault : SiIDockIconPresenterConfiguration
    {
        public virtual bool ForceIconToBeClickable => false;

        public virtual bool DisableOnActivePortalClient => false;

        public virtual bool HideIconOnConfigDeviceSelected => false;
    }
}
