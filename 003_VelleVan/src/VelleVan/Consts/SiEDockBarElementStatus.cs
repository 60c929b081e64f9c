/*
 * Fifteen statuses with the values 0 to 14 in declaration order, so SiED_Enabled is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDockBarElementStatus
    {
        SiED_Enabled,
        SiED_Failed,
        eDBES_Inactive,
        /// <summary>
        /// eDBES_None is 3, EDBES_INVALID 13 and SiEDOCKBARELEMENTSTATUSNONE 14, none of them the
        /// default.
        /// </summary>
        eDBES_None,
        eDBES_Info,
        eDBES_Error,
        eDBES_Warning,
        eDBES_Updated,
        eDBES_Todo,
        eDBES_Okay,
        RESTORATION_DEFAULT,
        RESTORATION_MILLING,
        RESTORATION_DONE_ACTIVE,
        EDBES_INVALID,
        SiEDOCKBARELEMENTSTATUSNONE
    }
}
