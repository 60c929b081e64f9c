namespace FenraNo.DragDrop
{
    public class SiCDragDropEventArgs
    {
    }
}
