/*
 * Three actions numbered 0 to 2, with DragDrop as the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDragDropAction
    {
        DragDrop,
        DragCancel,
        DragEnter
    }
}
