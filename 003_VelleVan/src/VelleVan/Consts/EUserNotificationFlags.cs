using System;

namespace VelleVan.Consts
{
    [Flags]
    public enum EUserNotificationFlags
    {
        Flash = 0x1,
        SILENT = 0x2,
        QUIET = 0x4,
        PREVENT_SWITCH = 0x8
    }
}
