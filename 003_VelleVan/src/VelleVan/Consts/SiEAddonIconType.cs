/*
 * Twenty members numbered 0 to 19 in declaration order, so the zero default is eIAT_TODO rather
 * than any None member.
 */
namespace VelleVan.Consts
{
    public enum SiEAddonIconType
    {
        eIAT_TODO,
        eIAT_Done,
        eIAT_Delete,
        eIAT_Dropdown,
        eIAT_Fav,
        eIAT_GoldMold,
        eIAT_Error,
        eIAT_Red,
        eIAT_Green,
        eIAT_Suggestion,
        eIAT_White,
        eIAT_Duplicate,
        eAddonIconType_Ignore,
        /// <summary>
        /// None_SiEAddonIconType is 13, SiAIT_NONE 17 and None 18, so they never compare equal.
        /// </summary>
        None_SiEAddonIconType,
        eAddonIconType_Undefined,
        eAddonIconType_NoAddon,
        SiAIT_UNKNOWN,
        SiAIT_NONE,
        None,
        eAIT_Indeterminate
    }
}
