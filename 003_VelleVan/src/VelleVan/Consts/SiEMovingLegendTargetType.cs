/*
 * Two types: SI_EMLT_CURSORDETAILS is 0 and SI_EMLT_SIDEPANEL is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEMovingLegendTargetType
    {
        SI_EMLT_CURSORDETAILS,
        SI_EMLT_SIDEPANEL
    }
}
