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
        Apply,
        Cancel,
        Edit = EMM_EDIT,
        None = eMM_None,
        MultiSelect = EMM_MULTI_SELECT
    }
}
