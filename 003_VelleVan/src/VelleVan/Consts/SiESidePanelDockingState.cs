/*
 * Docking states run from 0 to 6; eST_ForceFixedDockingState is the default 0, and Undefined is 2.
 */
namespace VelleVan.Consts
{
    public enum SiESidePanelDockingState
    {
        eST_ForceFixedDockingState,
        DockedRight,
        Undefined,
        DockedLeft,
        None,
        Floating,
        Docked,
    }
}
