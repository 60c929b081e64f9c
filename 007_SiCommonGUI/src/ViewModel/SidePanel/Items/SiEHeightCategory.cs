/*
 * Names item height categories; Unknown is zero, the default of an unset value.
 */
using System.Windows.Controls;
using WPFLocalizeExtension.Engine;

namespace SiCommonGUI.ViewModel.SidePanel.Items;

public enum SiEHeightCategory {
    Unknown         = 0,
    NoMargin        = 1,
    Small           = 2,
    Medium          = 3,
    Large           = 4
}
