/*
 * Add-on icons run from 0 to 6. The none-like members are the distinct values 2, 5 and 6, and
 * IconNonUniformity is the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectAddonIcon
    {
        IconNonUniformity,
        IconSmallTransverse,
        ScanObjectAddonIconNone,
        ScanObjectAddonIconQuestionOnWhite,
        SSCANOBJECTADDONICON_UNKNOWN,
        None,
        SI_SC_OBJ_ADDON_BIT_NONE
    }
}
