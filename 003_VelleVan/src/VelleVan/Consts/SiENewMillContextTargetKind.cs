/*
 * Three context kinds are numbered 0 to 2, and CONTEXT_COM is the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillContextTargetKind
    {
        CONTEXT_COM,
        Evvovik_Inslab_CC_Milling_Data_GetNewMillLinkUp,
        NEW_MILL_CONTEXT_KIND_MILL
    }
}
