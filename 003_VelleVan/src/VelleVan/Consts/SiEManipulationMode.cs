/*
 * Nine modes numbered 0 to 8; PatchCaseRestoration is the default, and None is 5.
 */
namespace VelleVan.Consts
{
    public enum SiEManipulationMode
    {
        PatchCaseRestoration,
        PatchDentalModelDieMarginRestoration,
        PatchMultipleRestorationSelection,
        ApplyChanges,
        Edit,
        None,
        Apply,
        Cancel,
        MultiSelect
    }
}
