/*
 * Four kinds numbered 0 to 3, and None is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMachinePropertyDialogType
    {
        None,
        Folder,
        Save,
        Open
    }
}
