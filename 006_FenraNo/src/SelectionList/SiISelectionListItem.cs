using FenraNo.Base;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// An item of a selection list: its view model, filled from the info the host sends.
    /// </summary>
    public interface SiISelectionListItem : SiIChildObject
    {
        bool IsEnabled { get; set; }

        bool IsSelected { get; }

        bool IsVisible { get; }

        /// <summary>
        /// Takes over the values of an info sent for this item.
        /// </summary>
        void Update(object data);
    }
}
