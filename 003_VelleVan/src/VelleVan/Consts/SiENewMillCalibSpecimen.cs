/*
 * Members run from 0 to 3; the NONE member is 3, so a field left at its default holds C03, not
 * NONE.
 */
namespace VelleVan.Consts
{
    public enum SiENewMillCalibSpecimen
    {
        SI_E_MILLCALIBSPECIMEN_C03,
        SI_E_MILLCALIBSPECIMEN_MODEL05_0,
        SI_E_MILLCALIBSPECIMEN_MODEL05_90,
        SI_E_MILLCALIBSPECIMEN_NONE
    }
}
