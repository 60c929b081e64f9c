/*
 * Fourteen values numbered 0 to 13; None is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDisabledToolTip
    {
        None,
        DefaultOther,
        eNotDisabled,
        eInvalid,
        /// <summary>
        /// EDTT_NONE 4, eDTT_None 12 and SiSPITDTT_NONE 9 never equal None.
        /// </summary>
        EDTT_NONE,
        Undefined,
        eDisabledToolTip_Ignore,
        eSPITDT_Undefined,
        eSPITDT_Ignore,
        SiSPITDTT_NONE,
        SiSPITDTT_UNKNOWN,
        DontCare,
        eDTT_None,
        eDTT_Invalid
    }
}
