/*
 * Bit flags for a block's attributes. Each name is its own single bit, from 0x1 to 0x80000, so the
 * flags combine with bitwise OR. No member is zero, so an empty set prints as 0.
 */
using System;

namespace VelleVan.Consts
{
    [Flags]
    public enum EBlockAttributeFlags
    {
        Locked1 = 0x1,
        Locked2 = 0x2,
        Discontinued = 0x4,
        Warning = 0x8,
        NotForCurrentUnit = 0x10,
        VisPro = 0x20,
        CorDiagnostics = 0x40,
        CorTherapy = 0x80,
        Experimental = 0x100,
        eBAF_FittingHeightOk = 0x200,
        eBAF_FittingHeightTooSmall = 0x400,
        eBAF_EnableMillingMode = 0x800,
        eBAF_FittingHeightTooBigMin = 0x1000,
        eBAF_FittingHeightTooBigMax = 0x2000,
        heightOk = 0x4000,
        toSmall = 0x8000,
        undefined = 0x10000,
        fitting = 0x20000,
        attribValid = 0x40000,
        Fitting = 0x80000
    }
}
