using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.DragDrop
{
    /// <summary>
    /// A button that stands for its DataContext in a drag: it can be dragged onto another proxy
    /// button, which takes the drop when <see cref="CanDrop"/> allows it. While loaded it hears
    /// every drop of <see cref="SiCDragDropHelper"/>.
    /// </summary>
    public class SiCDragDropProxyButton : Button, SiIDragDropTarget
    {
        public SiCDragDropProxyButton()
        {
            SiCDragDropHelper.SetIsDragSource(this, true);
            SiCDragDropHelper.SetDropTargetType(this, typeof(SiCDragDropProxyButton));
            Loaded += (sender, e) => SiCDragDropHelper.ItemDropped += DragDropHelper_ItemDropped;
            Unloaded += (sender, e) => SiCDragDropHelper.ItemDropped -= DragDropHelper_ItemDropped;
        }

        public virtual bool CanDrop(object dragData)
        {
            return false;
        }

        public virtual void OnDragEnter()
        {
        }

        public virtual void OnDragLeave()
        {
        }

        /// <summary>
        /// The cursor while the drag is over a target that takes it.
        /// </summary>
        public virtual Cursor GetDropAllowedCursor()
        {
            return Cursors.Hand;
        }

        /// <summary>
        /// The cursor while the drag is over a target that refuses it.
        /// </summary>
        public virtual Cursor GetDropNotAllowedCursor()
        {
            return Cursors.No;
        }

        /// <summary>
        /// The cursor while the drag is over the dragged button itself.
        /// </summary>
        public virtual Cursor GetDropSelfCursor()
        {
            return Cursors.Arrow;
        }

        /// <summary>
        /// Called for every drop while the button is loaded.
        /// </summary>
        protected virtual void DragDropHelper_ItemDropped(object sender, SiCDragDropEventArgs e)
        {
        }
    }
}
