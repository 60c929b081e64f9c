using System;
using System.Collections;

namespace FenraNo.Collections
{
    /// <summary>
    /// An item that takes part in a multi-selection that a <see cref="SiCMultiSelectionCoordinator"/>
    /// runs over a list.
    /// </summary>
    public interface SiIMultiSelectableItem
    {
        /// <summary>
        /// Raised when the item is clicked. A handler that applies the click as part of a
        /// multi-selection marks it handled, and the item then sends no selection of its own.
        /// </summary>
        event EventHandler<SiCHandledEventArgs> SelectionRequested;

        bool IsSelected { get; }

        /// <summary>
        /// Records the selection the multi-selection gives the item.
        /// </summary>
        void SetMultiSelected(bool isSelected);

        /// <summary>
        /// The items below this one that take part in the multi-selection.
        /// </summary>
        IEnumerable GetSubItems();

        void HandleMultiSelectionStarted();

        void HandleMultiSelectionFinished();
    }
}
