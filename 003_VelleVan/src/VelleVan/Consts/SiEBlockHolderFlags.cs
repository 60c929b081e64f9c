using System;

namespace VelleVan.Consts
{
    [Flags]
    public enum SiEBlockHolderFlags
    {
        SI_BLOCK_HOLDER_FLAG_INVALID = 0x1,
        SI_BLOCK_HOLDER_FLAG_SPINDLE_NOT_PROPERLY_MOUNTED = 0x2,
        SI_BLOCK_HOLDER_FLAG_REFILL_COOLANT = 0x4,
        BHF_Has_Error = 0x8,
        BHF_Spindle_Warning = 0x10,
        BHF_Tank_Warning = 0x20
    }
}
