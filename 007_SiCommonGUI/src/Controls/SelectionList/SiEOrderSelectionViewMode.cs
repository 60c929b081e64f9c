/*
 * Undefined is 0, so an unset value means no view mode.
 */
namespace SiCommonGUI.Controls.SelectionList;
public enum SiEOrderSelectionViewMode
{
    Undefined = 0,
    CERECMode,
    inLabMode,
    CERECOrthoMode,
    PrepCheckMode,
}
