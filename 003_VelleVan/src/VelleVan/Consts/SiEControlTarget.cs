/*
 * Four targets numbered 0 to 3, with CrowPatientInfo as the default.
 */
namespace VelleVan.Consts
{
    public enum SiEControlTarget
    {
        CrowPatientInfo,
        EvoCompassFrame,
        EvoCompassEyeframe,
        EvoCompassHandpiece
    }
}
