/*
 * Step types run from 0 to 3; eTST_BeforeTreatment (0) and BeforeTreatment (2) are distinct.
 */
namespace VelleVan.Consts
{
    public enum SiETreatmentStepType
    {
        eTST_BeforeTreatment,
        eTST_AfterTreatment,
        BeforeTreatment,
        AfterTreatment
    }
}
