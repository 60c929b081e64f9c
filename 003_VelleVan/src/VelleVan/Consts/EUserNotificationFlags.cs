/*
 * Bit flags for a user notification. Each discardSubSystemSwitch name shares the bit of the name
 * just before it.
 */
using System;

namespace VelleVan.Consts
{
    [Flags]
    public enum EUserNotificationFlags
    {
        Flash = 0x1,
        SILENT = 0x2,
        discardSubSystemSwitchBeforeInformCallback = SILENT,
        QUIET = 0x4,
        discardSubSystemSwitchAfterInformCallback = QUIET,
        PREVENT_SWITCH = 0x8,
        discardSubSystemSwitch = PREVENT_SWITCH,
        SI_USER_NOTIFICATION_AUTO_CONFIRM = 0x10
    }
}
