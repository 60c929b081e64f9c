/*
 * Side-panel button view model that turns its constructor flags into layout flags (wide without
 * icon, wide with icon, small) and carries an optional vector icon. The layout flags have private
 * setters, so they are fixed once in the constructor, and each raises change notification through
 * SetField. The height category is always Medium.
 */
using System.Windows.Media;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCButtonViewModel : SiCClickableItemViewModel
    {
        private bool _isWideOnly;
        public bool IsWideOnly
        {
            get => _isWideOnly;
            private set => SetField(ref _isWideOnly, value);
        }
        private bool _isWideWithIcon;
        public bool IsWideWithIcon
        {
            get => _isWideWithIcon;
            private set => SetField(ref _isWideWithIcon, value);
        }
        private bool _isSmall;
        public bool IsSmall
        {
            get => _isSmall;
            private set => SetField(ref _isSmall, value);
        }

        private Geometry _iconGeometry;
        public Geometry IconGeometry
        {
            get => _iconGeometry;
            set
            {
                SetField(ref _iconGeometry, value);
                // HasIconGeometry is computed from IconGeometry and has no setter of its own, so
                // this setter raises its notification explicitly; without it, bindings on
                // HasIconGeometry would keep showing the old value.
                OnPropertyChanged(nameof(HasIconGeometry));
            }
        }

        public bool HasIconGeometry => IconGeometry != null;

        public SiCButtonViewModel(SiIListItemInfoAdapterViewModel adapter, bool isWide = false, bool hasIcon = false, bool isSmall = false) : base(adapter)
        {
            // The wide-only and wide-with-icon variants exclude each other. A narrow button sets
            // neither flag.
            IsWideOnly = isWide && !hasIcon;
            IsWideWithIcon = isWide && hasIcon;
            IsSmall = isSmall;
            // Every button, wide or narrow, small or not, reports the same Medium height category.
            HeightCategory = SiEHeightCategory.Medium;
        }
    }
}
