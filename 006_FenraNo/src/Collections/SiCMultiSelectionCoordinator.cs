using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace FenraNo.Collections
{
    /// <summary>
    /// Runs a multi-selection over the <see cref="SiIMultiSelectableItem"/>s of a view and their
    /// sub-items: a click with Control toggles the clicked item, a click with Shift selects every
    /// item from the last clicked one to the clicked one. A click without these keys is left to
    /// the item.
    /// </summary>
    public class SiCMultiSelectionCoordinator
    {
        private readonly ICollectionView _view;
        private readonly List<SiIMultiSelectableItem> _subscribed = new List<SiIMultiSelectableItem>();
        private SiIMultiSelectableItem _anchor;

        public SiCMultiSelectionCoordinator(ICollectionView view)
        {
            _view = view;
            _view.CollectionChanged += View_CollectionChanged;
            Subscribe();
        }

        /// <summary>
        /// The items of the view and, after each, its sub-items, in view order.
        /// </summary>
        public IEnumerable<SiIMultiSelectableItem> GetAllItems()
        {
            return Flatten(_view);
        }

        /// <summary>
        /// Ends the coordination: the items' clicks are theirs again.
        /// </summary>
        public void Stop()
        {
            _view.CollectionChanged -= View_CollectionChanged;
            Unsubscribe();
        }

        private static IEnumerable<SiIMultiSelectableItem> Flatten(IEnumerable items)
        {
            foreach (SiIMultiSelectableItem item in items.OfType<SiIMultiSelectableItem>())
            {
                yield return item;
                IEnumerable subItems = item.GetSubItems();
                if (subItems != null)
                {
                    foreach (SiIMultiSelectableItem subItem in Flatten(subItems))
                    {
                        yield return subItem;
                    }
                }
            }
        }

        private void Subscribe()
        {
            _subscribed.AddRange(GetAllItems());
            _subscribed.ForEach(item => item.SelectionRequested += Item_SelectionRequested);
        }

        private void Unsubscribe()
        {
            _subscribed.ForEach(item => item.SelectionRequested -= Item_SelectionRequested);
            _subscribed.Clear();
        }

        private void View_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Unsubscribe();
            Subscribe();
        }

        private void Item_SelectionRequested(object sender, SiCHandledEventArgs e)
        {
            SiIMultiSelectableItem clicked = (SiIMultiSelectableItem)sender;
            ModifierKeys modifiers = Keyboard.Modifiers;
            List<SiIMultiSelectableItem> items = GetAllItems().ToList();
            int anchorIndex = items.IndexOf(_anchor);
            bool range = modifiers.HasFlag(ModifierKeys.Shift) && anchorIndex >= 0;
            if (!range && !modifiers.HasFlag(ModifierKeys.Control))
            {
                _anchor = clicked;
                return;
            }
            items.ForEach(item => item.HandleMultiSelectionStarted());
            if (range)
            {
                int clickedIndex = items.IndexOf(clicked);
                for (int i = System.Math.Min(anchorIndex, clickedIndex); i <= System.Math.Max(anchorIndex, clickedIndex); i++)
                {
                    items[i].SetMultiSelected(true);
                }
            }
            else
            {
                clicked.SetMultiSelected(!clicked.IsSelected);
                _anchor = clicked;
            }
            items.ForEach(item => item.HandleMultiSelectionFinished());
            e.Handled = true;
        }
    }
}
