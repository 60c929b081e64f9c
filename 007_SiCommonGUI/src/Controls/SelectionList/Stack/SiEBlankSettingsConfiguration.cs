/*
 * Blank settings configurations; eBSC_CollectTab is the default value zero.
 */
namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public enum SiEBlankSettingsConfiguration {
        eBSC_CollectTab,
        eBSC_BlankAdministration,
    }
}
