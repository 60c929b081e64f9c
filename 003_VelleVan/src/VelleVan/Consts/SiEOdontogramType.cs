/*
 * Five odontogram types are numbered 0 to 4, and Tsfx is the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiEOdontogramType
    {
        Tsfx,
        SI_ODONTOGRAM_FDI,
        SiAmerican,
        eODONTOGRAMTYPE_ADA,
        eODONTOGRAMTYPE_AMERICAN
    }
}
