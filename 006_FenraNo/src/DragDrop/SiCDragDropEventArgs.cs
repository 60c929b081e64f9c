using System;

namespace FenraNo.DragDrop
{
    /// <summary>
    /// Carries the element being dragged, the target under it (null when there is none that
    /// takes the data) and the dragged data.
    /// </summary>
    public class SiCDragDropEventArgs : EventArgs
    {
        public SiCDragDropEventArgs(object dragSource, object dragTarget, object dragData)
        {
            DragSource = dragSource;
            DragTarget = dragTarget;
            DragData = dragData;
        }

        public object DragSource { get; private set; }

        public object DragTarget { get; private set; }

        public object DragData { get; private set; }
    }
}
