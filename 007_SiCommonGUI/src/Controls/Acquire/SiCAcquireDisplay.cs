using System.ComponentModel;
using System.Windows.Media.Imaging;
using VelleVan.Acquire;

namespace SiCommonGUI.Controls.Acquire
{
    /// <summary>
    /// One live stream display of the acquisition: its image channel and the last image shown.
    /// </summary>
    public class SiCAcquireDisplay : INotifyPropertyChanged
    {
        private BitmapSource _bitmap;

        public event PropertyChangedEventHandler PropertyChanged;

        public SiCImageDisplay ImageDisplay { get; } = new SiCImageDisplay();

        public BitmapSource Bitmap
        {
            get { return _bitmap; }
            set
            {
                _bitmap = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Bitmap)));
            }
        }
    }
}
