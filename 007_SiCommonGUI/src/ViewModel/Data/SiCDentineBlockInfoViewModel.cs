using System.Windows;

using SiCommonServices;
using SiCommonResources.Properties;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Represents one shade color for a segment of the dentine block.
    /// </summary>
    public class SiCDentineBlockInfoViewModel : _SiCDentineBlockInfoViewModel
    {
        #region singleton

        #endregion singleton

        #region construction/destruction

        public SiCDentineBlockInfoViewModel()
        {
            // Initialize is not called by the generated base, so the concrete class calls it here.
            Initialize();
        }

        #endregion construction/destruction
    }
}
