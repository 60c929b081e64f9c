/*
 * Seven types numbered 0 to 6, and SI_EML_TOOGLE_BUTTON_COMBO is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMovingLegendType
    {
        SI_EML_TOOGLE_BUTTON_COMBO,
        SI_EML_COLOR_AND_TEXT,
        SI_EML_IMAGE,
        SI_EML_IMAGE_AND_TEXT,
        SI_EML_SEPARATOR,
        SI_EML_TEXT,
        SI_EML_TEXT_AND_VALUE
    }
}
