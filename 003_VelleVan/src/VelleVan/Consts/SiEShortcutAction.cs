/*
 * Shortcut actions are numbered 0 to 8. Mode_Shift (4) and Mode_Ctrl (5) sit between the selection
 * actions and SelectAll, and eSA_ManageCases is 8.
 */
namespace VelleVan.Consts
{
    public enum SiEShortcutAction
    {
        SiEWFAShortcutSelectionViewMoveView,
        SiEWFAShortcutSelectionViewZoom,
        SiEWFAShortcutSelectionAddToSelection,
        SiEWFAShortcutSelectionRejectSelection,
        Mode_Shift,
        Mode_Ctrl,
        SelectAll,
        Deselect,
        eSA_ManageCases,
    }
}
