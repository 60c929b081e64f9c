/*
 * Its one member, Closed, is 0 and so the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMultiBlockAdapterItemState
    {
        Closed
    }
}
