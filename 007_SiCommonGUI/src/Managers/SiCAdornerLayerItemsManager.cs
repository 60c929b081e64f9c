/*
 * Keeps one shared list of UI elements for an adorner layer and exposes it through a
 * CollectionViewSource, so a view can bind to it. Callers reach the list through Instance and use
 * Add, Remove and Contains on it. The list is an ObservableCollection, so any view bound through
 * ItemsViewSource sees each change.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Singleton Class
    /// </summary>
    public class SiCAdornerLayerItemsManager : INotifyPropertyChanged
    {
        private readonly CollectionViewSource itemsViewSource = new CollectionViewSource();
        private readonly ObservableCollection<UIElement> items = new ObservableCollection<UIElement>();

        /// <summary>
        /// Created once when the type is initialized; the private constructor stops other code from
        /// making a second instance.
        /// </summary>
        private static readonly SiCAdornerLayerItemsManager instance = new SiCAdornerLayerItemsManager();

        public static SiCAdornerLayerItemsManager Instance
        {
            get
            {
                return instance;
            }
        }

        private SiCAdornerLayerItemsManager() {}

        public CollectionViewSource ItemsViewSource
        {
            get
            {
                // Attaches the list on the first read only, so every later read returns the same
                // view source already wired to the same list.
                if (itemsViewSource.Source == null)
                {
                    itemsViewSource.Source = items;
                }
                return itemsViewSource;
            }
        }

        /// <summary>
        /// Duplicates are allowed; Remove drops only the first matching entry and does nothing if
        /// the element is absent.
        /// </summary>
        public void Add(UIElement item)
        {
            items.Add(item);
        }

        public void Remove(UIElement item)
        {
            items.Remove(item);
        }

        public bool Contains(UIElement item)
        {
            return items.Contains(item);
        }

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the handler to a local means a subscriber detaching after the null check
            // cannot leave a null delegate to call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        #endregion
    }
}
