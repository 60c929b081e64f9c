/*
 * Tile presenter styles starting explicitly at 0 with eTPS_OnlyIconList, so
 * eTPS_IconListVerticalTop is 6.
 */
namespace SiCommonGUI.Controls.SelectionList;

public enum SiETilePresenterStyle
{
    eTPS_OnlyIconList=0,
    eTPS_IconListVertical,
    eTPS_IconListVerticalDifferentBackground,
    eTPS_ListBoxHorizontal,
    eTPS_Canvas,
    eTPS_UniformGrid,
    eTPS_IconListVerticalTop
}
