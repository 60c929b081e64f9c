/*
 * Keeps one shared list of UI elements and exposes it through a CollectionViewSource for binding.
 * Add, Remove and Contains act on the ObservableCollection, whose change notifications reach
 * whatever binds the view source. PropertyChanged fires only when a caller calls
 * InvokePropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Managers
{
    public class SiCAdornerLayerItemsManager : INotifyPropertyChanged
    {
        private static readonly SiCAdornerLayerItemsManager instance = new SiCAdornerLayerItemsManager();

        public static SiCAdornerLayerItemsManager Instance => instance;

        private readonly CollectionViewSource itemsViewSource = new CollectionViewSource();
        private readonly ObservableCollection<UIElement> items = new ObservableCollection<UIElement>();

        private SiCAdornerLayerItemsManager()
        {
        }

        public CollectionViewSource ItemsViewSource
        {
            get
            {
                // The list is attached on the first read only; every later read returns the same
                // view source over the same list.
                if (itemsViewSource.Source == null)
                {
                    itemsViewSource.Source = items;
                }
                return itemsViewSource;
            }
        }

        public void Add(UIElement item)
        {
            items.Add(item);
        }

        public void Remove(UIElement item)
        {
            // An element that is not in the list is ignored.
            items.Remove(item);
        }

        public bool Contains(UIElement item)
        {
            return items.Contains(item);
        }



        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }
}
