/*
 * Five selection targets are numbered 0 to 4, and BurSelectionSet is the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillSelectionTarget
    {
        BurSelectionSet,
        BurSelectionCalib,
        BurUsedSelection,
        BurUsedSelectionCalib,
        Services
    }
}
