namespace FenraNo.DragDrop
{
    public class SiCDragDropProxyButton
    {
    }
}
