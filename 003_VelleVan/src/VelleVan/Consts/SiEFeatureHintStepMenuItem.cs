/*
 * Four items numbered 0 to 3, and eFHSMI_SI3D_Facelift is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEFeatureHintStepMenuItem
    {
        eFHSMI_SI3D_Facelift,
        eFHSM_None,
        Notes,
        Unknown,
    }
}
