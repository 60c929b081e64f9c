/*
 * Internal interface with one method that sends the auto-update start notification.
 */
namespace SiCommonGUI;

internal interface SiIConnectCenterNotificationController
{
    void SendStartNotificationForAutoUpdate();
}
