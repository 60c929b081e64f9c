/*
 * Concrete view model for the MCL device configuration; it adds only a constructor to its
 * generated base class, whose properties and OnUpdate merging it inherits.
 */
using System.Windows;

using SiCommonServices;
using SiCommonResources.Properties;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// MCL device configuration.
    /// </summary>
    public class SiCDeviceConfigurationMCLViewModel : _SiCDeviceConfigurationMCLViewModel
    {
        #region singleton

        #endregion singleton

        #region construction/destruction

        public SiCDeviceConfigurationMCLViewModel()
        {
            // Initialize is virtual and empty in the base, so this call only does work when a
            // subclass overrides it.
            Initialize();
        }

        #endregion construction/destruction
    }
}
