/*
 * Read-only settings for restorations: milling progress display, tooltips per EBlankType, the dock
 * bar selector margin and whether visible items are sorted by blank ID.
 */
namespace SiCommonGUI.Configuration;
using System.Windows;
using VelleVan.Consts;


public interface SiIRestorationsConfiguration
{
    public bool ShowMillingProgessOnParentResotration { get; }
    public bool ShowMillingProgessInToolTip { get; }
    /// <summary>
    /// Unlike the flags above, this answer depends on the blank type passed in.
    /// </summary>
    public bool ShowToolTipOnBlankRestoration(EBlankType blankType);

    public Thickness DockbarRestorationSelectorMargin { get; }

    bool SortVisibleItemsByBlankID { get; }
}
