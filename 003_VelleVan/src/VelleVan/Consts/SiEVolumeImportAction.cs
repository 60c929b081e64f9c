/*
 * Import actions run from 0 to 6; the default 0 is Import, not Idle (6).
 */
namespace VelleVan.Consts
{
    public enum SiEVolumeImportAction
    {
        Import,
        Cancel,
        ImportOnDoubleClick,
        FolderButton,
        FileButton,
        LoadButton,
        Idle
    }
}
