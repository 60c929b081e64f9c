/*
 * Two dialog kinds: Open is the default 0 and Save is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEFileDialogType
    {
        Open,
        Save,
    }
}
