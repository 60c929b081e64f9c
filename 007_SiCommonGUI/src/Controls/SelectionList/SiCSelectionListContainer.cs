/*
 * Holds selection-list entries in an ItemsControl and keeps a horizontal separator between each
 * pair of neighbouring entries. AddItem inserts a separator before every item except the first,
 * and RemoveItem takes out the item together with one adjacent separator, so separators never pile
 * up or lead the list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using FenraNo.CustomControls;
using FenraNo.CustomControls.Shapes;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCSelectionListContainer : System.Windows.Controls.ItemsControl
    {
        /// <summary>
        /// Items are removed from this list in RemoveItem but are not added to it by AddItem.
        /// </summary>
        public List<object> AllItems { get; private set; }

        public SiCSelectionListContainer()
                : base()
        {
            AllItems = new List<object>();
        }

        static SiCSelectionListContainer()
        {
            // Makes WPF look up the default template by this type instead of the ItemsControl
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSelectionListContainer), new FrameworkPropertyMetadata(typeof(SiCSelectionListContainer)));
        }

        protected virtual SiCSeparator CreateSeparator(string parentKey = null)
        {
            SiCSeparator separator = new SiCSeparator();
            separator.CurrentOrientation = Orientation.Horizontal;
            // A Z-index of 100 draws the separator above sibling items with a lower Z-index in the
            // hosting panel.
            separator.SetCurrentValue(Panel.ZIndexProperty, 100);

            if (!string.IsNullOrEmpty(parentKey))
            {
                // With a parent key, the separator fills right to left and connects eastward to
                // the element registered under that key.
                separator.CurrentShapeFillStrategy = SiESeparatorFillStrategy.RightToLeft;
                separator.ConnectorDirection = SiEConnectorDirection.East;
                SiCConnectorService.SetTargetId(separator, parentKey);
            }

            return separator;
        }

        public virtual void AddItem(object item, string parentKey = null)
        {
            // An item that is itself a separator is added without an extra separator, so two
            // separators never end up side by side from one call.
            if (this.HasItems && !(item is SiCSeparator))
            {
                Items.Add(CreateSeparator(parentKey));
            }

            Items.Add(item);
        }

        public virtual bool RemoveItem(object item)
        {
            bool itemRemoved = false;

            int itemCount = Items.Count;

            if (itemCount > 0)
            {
                int itemIndex = Items.IndexOf(item);

                if (itemIndex >= 0)
                {
                    Items.RemoveAt(itemIndex);

                    // Normally the separator before the removed item is taken. For the first item
                    // (index 0), the index stays 0 and points at the separator that followed it.
                    if (itemIndex > 0)
                    {
                        itemIndex--;
                    }

                    // itemCount is the count before removal, so a list that held only one item
                    // skips the separator check. Example: items A, sep, B; removing B (index 2)
                    // checks index 1 and removes the separator, leaving A.
                    if (itemIndex >= 0 && itemCount > 1 && Items[itemIndex] is SiCSeparator)
                    {
                        Items.RemoveAt(itemIndex);
                    }

                    if (AllItems.Contains(item))
                        AllItems.Remove(item);

                    itemRemoved = true;
                }
            }

            return itemRemoved;
        }
    }
}
