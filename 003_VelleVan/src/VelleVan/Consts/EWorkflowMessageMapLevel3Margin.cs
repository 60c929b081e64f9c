/*
 * Ten entries, numbered 0 to 9 in order; Back is 0 and the default, and Undo is 9.
 */
namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel3Margin
    {
        Back,
        Forward,
        ToolSelectionStart,
        ToolNothing,
        ToolCut,
        ToolReplace,
        ToolSmooth,
        ToolFormAdd,
        ToolFormSubtract,
        Undo
    }
}
