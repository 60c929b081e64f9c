/*
 * Lists which header bar and dock bar edges are perforated, or none (value 0).
 */
namespace SiCommonGUI.Controls.CrystalLayer;

public enum SiECrystalPerforation
{
    None,
    HeaderBarBottom,
    HeaderBarTop,
    HeaderBarBoth,
    DockBarBottom,
    DockBarTop,
    DockBarBoth,
    HeaderBarTopDockBarBottom,
    HeaderBarBottomDockBarTop,
}
