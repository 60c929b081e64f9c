/*
 * Six modes numbered 0 to 5; SI_CAPTURE_MODE_UNSPECIFIED is the default, while SiCaptureMode_None
 * is 1.
 */
namespace VelleVan.Consts
{
    public enum SiECaptureMode
    {
        SI_CAPTURE_MODE_UNSPECIFIED,
        SiCaptureMode_None,
        eOCM_OnlyForMouseLeftClick,
        eOCM_OnlyForMouseSensitiveLeftClick,
        eOCM_OnlyForCatchScores,
        eOCM_OnlyForMouseRightClick
    }
}
