namespace VelleVan.Consts
{
    public enum SiEListMenuItemFunction
    {
        E_LIST_MENUITEM_ACTIONITEMS_COUNT_TODO,
        E_LIST_MENUITEM_ACTIONITEMS_COUNT_ARCHIVED,
        ActionItemList_ToDo,
        ActionItemList_Archive,
        /// <summary>
        /// Invalid is 4, not 0; AddPatient 7 and eLMIF_AddPatient 15 differ.
        /// </summary>
        Invalid,
        Close,
        Search,
        AddPatient,
        ReloadDatabase,
        ReloadDatabasePending,
        AddCase,
        AddVideo,
        eSLMIF_ExportSelectedPatients,
        eSLMIF_AddNewPatient,
        eLMIF_CopyPatient,
        eLMIF_AddPatient
    }
}
