/*
 * There are two groups: NONE is 0 and the default, and SiSPIG_UNKNOWN is 1.
 */
namespace VelleVan.Consts
{
    public enum SiESidePanelItemGroup
    {
        NONE,
        SiSPIG_UNKNOWN,
    }
}
