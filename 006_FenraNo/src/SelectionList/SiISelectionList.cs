using System;
using System.Collections;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// A list that the host fills with infos of type TInfo, of a list type TType.
    /// </summary>
    public interface SiISelectionList<TInfo, TType>
    {
        TType SelectionListType { get; set; }

        bool IsEnabled { set; }

        bool IsVisible { get; set; }

        /// <summary>
        /// The type of container the list is shown in; null for the default one.
        /// </summary>
        Type ContainerType { get; }

        void AddItem(TInfo info);

        void AddRange(IList list);

        /// <summary>
        /// Returns false when the list holds no item for the info.
        /// </summary>
        bool UpdateItem(TInfo info);

        /// <summary>
        /// Returns false when the list holds no item for the info.
        /// </summary>
        bool RemoveItem(TInfo info);

        void ClearItems();

        bool ShowOnCrystalLayer();

        object GetSelectedItem();
    }
}
