/*
 * Keeps an element's anchors in step with the context manager. An inserted anchor is first bound
 * to the owning element and then registered. A removed anchor is unregistered while it is still in
 * the list. Clearing unregisters every anchor before the list empties.
 */
using System.Collections.ObjectModel;
using System.Windows;
using FenraNo.ContextFx;

namespace FenraNo.Position
{
    /// <summary>
    /// The anchors of one element. An anchor added is registered with
    /// <see cref="SiCContextManager"/>, an anchor removed is unregistered.
    /// </summary>
    public class SiCPositionAnchorCollection : ObservableCollection<SiCPositionAnchor>
    {
        private readonly DependencyObject _element;

        public SiCPositionAnchorCollection(DependencyObject element)
        {
            _element = element;
        }

        protected override void InsertItem(int index, SiCPositionAnchor item)
        {
            // Binding happens before the base insert, so collection-changed handlers and the
            // manager already see the anchor with its element set.
            item.Element = _element;
            base.InsertItem(index, item);
            SiCContextManager.Instance.RegisterAnchor(item);
        }

        protected override void RemoveItem(int index)
        {
            // This must run before the base removal, because afterwards this[index] no longer
            // returns the removed anchor.
            SiCContextManager.Instance.UnregisterAnchor(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            // Clearing raises no per-item removal, so each anchor is unregistered here while the
            // items can still be enumerated.
            foreach (SiCPositionAnchor anchor in this)
            {
                SiCContextManager.Instance.UnregisterAnchor(anchor);
            }
            base.ClearItems();
        }
    }
}
