/*
 * Five units numbered 0 to 4; the OBEN member is the default, and NOT_SET is 3.
 */
namespace VelleVan.Consts
{
    public enum SiEExtractionUnits
    {
        SiE_EXTRACTION_UNIT_OBEN,
        SiE_EXTRACTION_UNIT_RECHST,
        SiE_EXTRACTION_UNIT_UNTEN_LINKS,
        SiE_EXTRACTION_UNIT_NOT_SET,
        SiE_EXTRACTION_UNIT_UNTEN
    }
}
