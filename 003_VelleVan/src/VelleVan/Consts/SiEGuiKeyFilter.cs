/*
 * Two values: None is 0 and eGuiKeyFilter_Up is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEGuiKeyFilter
    {
        None,
        eGuiKeyFilter_Up
    }
}
