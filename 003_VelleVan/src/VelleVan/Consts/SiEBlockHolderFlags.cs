using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSBlockHolderInfo.uiBlockHolderFlags; the BHF_ names are the other names of the error,
    /// spindle and coolant bits.
    /// </summary>
    [Flags]
    public enum SiEBlockHolderFlags
    {
        SI_BLOCK_HOLDER_FLAG_INVALID = 0x1,
        SI_BLOCK_HOLDER_FLAG_SPINDLE_NOT_PROPERLY_MOUNTED = 0x2,
        SI_BLOCK_HOLDER_FLAG_REFILL_COOLANT = 0x4,
        BHF_Has_Error = SI_BLOCK_HOLDER_FLAG_INVALID,
        BHF_Spindle_Warning = SI_BLOCK_HOLDER_FLAG_SPINDLE_NOT_PROPERLY_MOUNTED,
        BHF_Tank_Warning = SI_BLOCK_HOLDER_FLAG_REFILL_COOLANT
    }
}
