/*
 * Declares only a delegate type for notification change handlers, which take the sender and
 * SiCShowUserNotificationEventArgs from SiCommonGUI.Managers.
 */
using System.Windows;

using SiCommonGUI.Managers;
using VelleVan.Consts;

namespace SiCommonGUI.Helpers
{
    #region Nested Type: NotificationChangedEventHandler

#pragma warning disable 1591
    public delegate void NotificationChangedEventHandler(object sender, SiCommonGUI.Managers.SiCShowUserNotificationEventArgs e);
#pragma warning restore 1591
    #endregion
}
