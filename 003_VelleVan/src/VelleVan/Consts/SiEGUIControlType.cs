/*
 * Twelve control kinds with the values 0 to 11 in declaration order; CheckBox is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEGUIControlType
    {
        CheckBox,
        RadioBtn,
        ComboBox,
        RadioButtonText,
        Button,
        IconButton,
        ToggleButton,
        TextBlock,
        TextBlockWithImage,
        TextBlockForSidePanelColumn,
        Separator,
        Spacer,
    }
}
