using System;

namespace FenraNo.Collections
{
    /// <summary>
    /// Carries the item that became current in a view, and its position.
    /// </summary>
    public class SiCCurrentItemChangedEventArgs<T> : EventArgs
    {
        public SiCCurrentItemChangedEventArgs(T currentItem, int currentPositionIndex)
        {
            CurrentItem = currentItem;
            CurrentPositionIndex = currentPositionIndex;
        }

        public T CurrentItem { get; private set; }

        public int CurrentPositionIndex { get; private set; }
    }
}
