/*
 * Four contexts numbered 0 to 3; eContextCommon is default, eHC_Undefined 3.
 */
namespace VelleVan.Consts
{
    public enum SiEHelpContext
    {
        eContextCommon,
        SIDEPANEL,
        WORKFLOW_STEP_MENU_ITEM,
        eHC_Undefined
    }
}
