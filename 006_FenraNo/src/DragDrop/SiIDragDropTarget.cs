namespace FenraNo.DragDrop
{
    /// <summary>
    /// An element that dragged data can be dropped on.
    /// </summary>
    public interface SiIDragDropTarget
    {
        /// <summary>
        /// Whether <paramref name="dragData"/> may be dropped here.
        /// </summary>
        bool CanDrop(object dragData);

        /// <summary>
        /// A drag came over this element.
        /// </summary>
        void OnDragEnter();

        /// <summary>
        /// The drag left this element, or ended on it.
        /// </summary>
        void OnDragLeave();
    }
}
