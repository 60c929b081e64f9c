/*
 * BUTTON_PREPARATION is 0, the default, and NEW_MILL_INFO_LINE_8_MIDDLE is 1.
 */
namespace VelleVan.Consts
{
    public enum ENewMillButtonType
    {
        BUTTON_PREPARATION,
        NEW_MILL_INFO_LINE_8_MIDDLE
    }
}
