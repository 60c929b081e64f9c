/*
 * Adds two bindable properties to the MCXL configuration view model: the selected device type and
 * whether advanced options are visible. Both raise OnPropertyChanged with their own name only when
 * the new value differs.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    public abstract partial class _SiCDeviceConfigurationMCXLViewModel
    {
        #region Properties

        public virtual SiEDeviceType MCXLType
        {
            get => _mCXLType;
            set
            {
                if (_mCXLType != value)
                {
                    _mCXLType = value;
                    OnPropertyChanged(nameof(MCXLType));
                }
            }
        }

        public virtual bool IsAdvancedOptionsVisible
        {
            get => _isAdvancedOptionsVisible;
            set
            {
                if (_isAdvancedOptionsVisible != value)
                {
                    _isAdvancedOptionsVisible = value;
                    OnPropertyChanged(nameof(IsAdvancedOptionsVisible));
                }
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Starts false until the property is set.
        /// </summary>
        private bool _isAdvancedOptionsVisible;

        #endregion
    }
}
