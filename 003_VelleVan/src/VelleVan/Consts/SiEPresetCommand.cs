/*
 * Preset commands are numbered 0 to 16. Upper-case DELETE (1) and RENAME (2) differ from Delete
 * (5) and Rename (4), and RenameAbort (8) differs from eRenameAbort (10).
 */
namespace VelleVan.Consts
{
    public enum SiEPresetCommand
    {
        SET_ACTIVE,
        DELETE,
        RENAME,
        SAVE_AS,
        Rename,
        Delete,
        Close,
        Factory,
        RenameAbort,
        Selection,
        eRenameAbort,
        eRename,
        eSelect,
        eRenameConfirm,
        eSetDefault,
        eNew,
        eCreateUserPreset
    }
}
