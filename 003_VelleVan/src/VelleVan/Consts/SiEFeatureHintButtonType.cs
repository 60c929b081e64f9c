/*
 * Ten button types numbered 0 to 9; eFHBT_FH is the default, and Unknown is 4.
 */
namespace VelleVan.Consts
{
    public enum SiEFeatureHintButtonType
    {
        eFHBT_FH,
        eFHBT_StepMenu,
        eFHBT_None,
        eFHBT_ToggleButton,
        Unknown,
        Next,
        DoNotShowAgain,
        Ok,
        Data,
        FeatureHintButton
    }
}
