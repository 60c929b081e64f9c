using System.Collections.ObjectModel;
using System.Linq;

namespace SiCommonGUI.Controls.CrystalLayer
{
    /// <summary>
    /// The contents shown on the configuration (crystal) layer, in the order they were added.
    /// The last one added is in front and has the focus: SelectedItem, null while the layer is
    /// empty.
    /// </summary>
    public class SiCConfigurationLayerManager
    {
        private static readonly SiCConfigurationLayerManager _instance = new SiCConfigurationLayerManager();

        private SiCConfigurationLayerManager()
        {
            Items.CollectionChanged += (sender, e) => SelectedItem = Items.LastOrDefault();
        }

        public static SiCConfigurationLayerManager Instance
        {
            get { return _instance; }
        }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public object SelectedItem { get; private set; }
    }
}
