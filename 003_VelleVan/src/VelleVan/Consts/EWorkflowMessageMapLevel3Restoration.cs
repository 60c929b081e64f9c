/*
 * Back is 0, Forward 1, ToolSelectionStart 2 and Undo 3, numbered in declaration order.
 */
namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel3Restoration
    {
        Back,
        Forward,
        ToolSelectionStart,
        Undo
    }
}
