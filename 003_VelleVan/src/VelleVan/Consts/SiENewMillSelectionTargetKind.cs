/*
 * The enum has a single member, so its one named value is 0, the default.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillSelectionTargetKind
    {
        Evvovik_Inslab_CC_Milling_Data_GetNewMillLinkUp_BurIDSelectionList
    }
}
