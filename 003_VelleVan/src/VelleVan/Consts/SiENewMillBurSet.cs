/*
 * Members are numbered from 0 in order: left 0, right 1, none 2, Invalid 3.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillBurSet
    {
        MILL_BURSET_LEFT,
        MILL_BURSET_RIGHT,
        MILL_BURSET_NONE,
        Invalid
    }
}
