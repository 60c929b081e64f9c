/*
 * Adds a mill device type and four size values (height, length, width, optimized height) to the
 * stack job view model as bindable properties. Each setter stores the new value and raises a
 * change notification under the property's name only when the value differs, so bound views
 * refresh without redundant events. The five properties are independent of one another, and all
 * are virtual, so derived classes can override them.
 */
namespace SiCommonGUI.ViewModel.Data
{
    using VelleVan.Consts;

    public abstract partial class _SiCStackJobInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSStackJobInfo>
    {

        private SiEDeviceType _millDeviceType;

        private float _height;

        private float _length;

        private float _width;

        private float _heightOptimized;

        public virtual SiEDeviceType MillDeviceType
        {
            get
            {
                return this._millDeviceType;
            }
            set
            {
                // Setting the same device type again changes nothing and raises no notification.
                if (this._millDeviceType != value)
                {
                    this._millDeviceType = value;
                    // The string passed must match the property name exactly, or bindings
                    // listening for it will not refresh.
                    this.OnPropertyChanged("MillDeviceType");
                }
            }
        }

        public virtual float Height
        {
            get
            {
                return this._height;
            }
            set
            {
                // Floats are compared exactly, and NaN never equals itself, so assigning NaN
                // raises a notification every time.
                if (this._height != value)
                {
                    this._height = value;
                    this.OnPropertyChanged("Height");
                }
            }
        }

        public virtual float Length
        {
            get
            {
                return this._length;
            }
            set
            {
                if (this._length != value)
                {
                    this._length = value;
                    this.OnPropertyChanged("Length");
                }
            }
        }

        public virtual float Width
        {
            get
            {
                return this._width;
            }
            set
            {
                if (this._width != value)
                {
                    this._width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }

        public virtual float HeightOptimized
        {
            get
            {
                return this._heightOptimized;
            }
            set
            {
                if (this._heightOptimized != value)
                {
                    this._heightOptimized = value;
                    this.OnPropertyChanged("HeightOptimized");
                }
            }
        }
    }
}
