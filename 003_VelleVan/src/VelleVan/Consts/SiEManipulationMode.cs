namespace VelleVan.Consts
{
    public enum SiEManipulationMode
    {
        PatchCaseRestoration,
        PatchDentalModelDieMarginRestoration,
        PatchMultipleRestorationSelection,
        EMM_EDIT,
        EMM_VIEW,
        EMM_MULTI_SELECT,
        eMM_None,
        eMM_RefreshMulti,
        ApplyChanges,
        Edit,
        None,
        Apply,
        Cancel,
        MultiSelect
    }
}
