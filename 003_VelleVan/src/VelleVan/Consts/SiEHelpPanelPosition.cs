/*
 * Twenty positions with the values 0 to 19 in declaration order, so eHelpPanelPos_BottomCenter,
 * not eHelpPanelPos_Undefined (9), is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEHelpPanelPosition
    {
        eHelpPanelPos_BottomCenter,
        eHelpPanelPos_CenterCenter,
        eHelpPanelPos_TopCenter,
        eHelpPanelPos_BottomLeft,
        eHelpPanelPos_CenterLeft,
        eHelpPanelPos_TopLeft,
        eHelpPanelPos_BottomRight,
        eHelpPanelPos_CenterRight,
        eHelpPanelPos_TopRight,
        eHelpPanelPos_Undefined,
        /// <summary>
        /// The eHPP_ members are values 10 to 19, never equal to eHelpPanelPos_ ones: eHPP_TopLeft
        /// is 15, eHelpPanelPos_TopLeft 5.
        /// </summary>
        eHPP_Bottom,
        eHPP_Center,
        eHPP_Top,
        eHPP_BottomLeft,
        eHPP_CenterLeft,
        eHPP_TopLeft,
        eHPP_BottomRight,
        eHPP_CenterRight,
        eHPP_TopRight,
        eHPP_Default
    }
}
