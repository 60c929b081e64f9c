/*
 * Visual levels are numbered 0 to 10. eDefault (0) and Default (6) are distinct values, as are
 * None (4) and eNoFlash (1).
 */
namespace VelleVan.Consts
{
    public enum SiEParameterVisualValue
    {
        eDefault,
        eNoFlash,
        eNotifyFlash,
        eWarningFlash,
        None,
        Notify,
        Default,
        Warning,
        ENUM_VISUAL_VALUE_LEVEL_NORMAL,
        ENUM_VISUAL_VALUE_LEVEL_WARNING,
        ENUM_VISUAL_VALUE_LEVEL_ERROR
    }
}
