/*
 * Handler signature for events that show a user notification.
 */
namespace SiCommonGUI.Helpers
{
    public delegate void NotificationChangedEventHandler(object sender, SiCommonGUI.Managers.SiCShowUserNotificationEventArgs e);
}
