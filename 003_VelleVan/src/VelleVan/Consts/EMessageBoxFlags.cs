/*
 * Bit flags for a message box. Each name is a separate single bit, from 0x1 to 0x100000, and no
 * member is zero, so the flags combine with bitwise OR.
 */
using System;

namespace VelleVan.Consts
{
    [Flags]
    public enum EMessageBoxFlags
    {
        /// <summary>
        /// MB_DEFBUTTON1 to MB_DEFBUTTON3 are the bits 0x1, 0x2 and 0x4, not the numbers 1 to 3.
        /// </summary>
        MB_DEFBUTTON1 = 0x1,
        MB_DEFBUTTON2 = 0x2,
        MB_DEFBUTTON3 = 0x4,
        MB_NOLOGENTRY = 0x8,
        MB_SERVICE_NOTIFICATION = 0x10,
        MB_USESERVICEICON = 0x20,
        SI_MESSAGE_FLAGS_CRITICAL = 0x40,
        SI_MESSAGE_FLAGS_HIDE_TIMEOUT = 0x80,
        SI_MESSAGE_FLAGS_QUESTIONMARK = 0x100,
        SI_MESSAGE_FLAGS_SERIOUS = 0x200,
        SI_MESSAGE_FLAGS_TIMEOUT = 0x400,
        SI_MESSAGE_FLAGS_WARNING = 0x800,
        eIsBlocking = 0x1000,
        Yes_Default = 0x2000,
        Warning = 0x4000,
        MesageBoxFlagUseActiveWorkflow = 0x8000,
        MesageBoxFlagSendResult = 0x10000,
        FlagsRememberAnswer = 0x20000,
        ERROR_REPORT_HINT = 0x40000,
        NO_BUTTONS = 0x80000,
        APIMESSAGE_FLAG_MSGBOX_WITH_VOICE = 0x100000
    }
}
