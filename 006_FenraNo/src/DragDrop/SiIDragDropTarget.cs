namespace FenraNo.DragDrop
{
    public interface SiIDragDropTarget
    {
    }
}
