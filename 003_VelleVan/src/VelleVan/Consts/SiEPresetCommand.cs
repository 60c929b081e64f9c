namespace VelleVan.Consts
{
    public enum SiEPresetCommand
    {
        SET_ACTIVE,
        DELETE,
        RENAME,
        SAVE_AS,
        Close,
        Factory,
        RenameAbort,
        Selection,
        eSelect,
        eRenameConfirm,
        eSetDefault,
        eNew,
        eCreateUserPreset,
        Rename = RENAME,
        Delete = DELETE,
        eRenameAbort = RenameAbort,
        eRename = RENAME
    }
}
