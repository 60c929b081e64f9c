/*
 * Concrete view model for the MCXL device configuration, adding only a public constructor that
 * calls Initialize on its generated base class once per new instance.
 */
using System.Windows;

using SiCommonResources.Properties;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// MCXL device configuration.
    /// </summary>
    public class SiCDeviceConfigurationMCXLViewModel : _SiCDeviceConfigurationMCXLViewModel
    {
        #region singleton

        #endregion singleton

        #region construction/destruction

        public SiCDeviceConfigurationMCXLViewModel()
        {
            Initialize();
        }

        #endregion construction/destruction
    }
}
