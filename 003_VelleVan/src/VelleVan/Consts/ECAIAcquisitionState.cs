/*
 * Two states: eCAAcquisitionTrayA is 0, which is the default value, and eCAAcquisitionTrayB is 1.
 */
namespace VelleVan.Consts
{
    public enum ECAIAcquisitionState
    {
        eCAAcquisitionTrayA,
        eCAAcquisitionTrayB
    }
}
