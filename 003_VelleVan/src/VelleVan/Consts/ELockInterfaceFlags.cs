using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Options of a GUI lock; the none names are 0, All sets every flag.
    /// </summary>
    [Flags]
    public enum ELockInterfaceFlags
    {
        eNone = 0,
        ELIF_NONE = eNone,
        e_NoFlags = eNone,
        eOnlySet = 0x1,
        Unlock = 0x2,
        UNLOCK = Unlock,
        ELIF_MSG_PASS_LMOUSE = 0x4,
        ELIF_MSG_PASS_RMOUSE = 0x8,
        CLOSE = 0x10,
        MOVE = 0x20,
        MINIMIZE = 0x40,
        ActivateUnlockOverride = 0x80,
        DeactivateUnlockOverride = 0x100,
        Force = 0x200,
        ShowAnimation = 0x400,
        ShowWaitCursor = 0x800,
        Own = 0x1000,
        Prog = 0x2000,
        eLIF_NOANIMATION = 0x4000,
        All = ~0
    }
}
