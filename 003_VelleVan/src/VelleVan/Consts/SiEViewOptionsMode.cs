/*
 * View option modes are numbered 0 to 15. LOCAL is the default 0, and GLOBAL (1), SiVOM_GLOBAL (8)
 * and Global (12) are three distinct values.
 */
namespace VelleVan.Consts
{
    public enum SiEViewOptionsMode
    {
        LOCAL,
        GLOBAL,
        eSPVOM_Undefined,
        eSPVOM_RondyGlobal,
        eSPVOM_Rondy,
        eSPVOM_BlockLayout,
        eSPVOM_RondyLocal,
        SiVOM_UNKNOWN,
        SiVOM_GLOBAL,
        SiVOM_RONDE,
        SiVOM_BLOCK,
        SiVOM_ROTATION,
        Global,
        Ronde,
        CaseDetails,
        Tooth,
    }
}
