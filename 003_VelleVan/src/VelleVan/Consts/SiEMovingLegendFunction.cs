/*
 * Five functions numbered 0 to 4, and SI_EMLF_PROTOCAL_BUTTON_LIVE is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMovingLegendFunction
    {
        SI_EMLF_PROTOCAL_BUTTON_LIVE,
        SI_EMLF_PROTOCAL_BUTTON_REPLAY,
        SI_EMLF_REFCONTROL_BUTTON_RECON,
        SI_EMLF_REFCONTROL_BUTTON_IOS,
        SI_EMLF_VIEWDIRECTION_BUTTON_XRAY
    }
}
