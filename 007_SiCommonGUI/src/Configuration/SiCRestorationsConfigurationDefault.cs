using VelleVan.Consts;
using VelleVan.DTO;
using SiCommonGUI.Model;
using System.Windows;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Class for the restorations configuration of the GUI layer.
    /// </summary>
    /// <remarks>
    /// This is the default implementation for SW products without own changes to the configuration files. 
    /// </remarks>
    public class SiCRestorationsConfigurationDefault:
        SiIRestorationsConfiguration
    {
        /// <see cref="SiIRestorationsConfiguration.ShowMillingProgessOnParentResotration" />
        public virtual bool ShowMillingProgessOnParentResotration
        {
            get
            {
                // Milling progress is not shown on the parent restoration by default.
                return false;
            }
        }

        /// <see cref="SiIRestorationsConfiguration.ShowMillingProgessInToolTip" />
        public virtual bool ShowMillingProgessInToolTip
        {
            get
            {
                // Milling progress is not shown in the tooltip by default.
                return false;
            }
        }

        /// <see cref="SiIRestorationsConfiguration.ShowToolTipOnBlankRestoration" />
        public virtual bool ShowToolTipOnBlankRestoration(EBlankType blankType)
        {
            // The blank type is not read, so the tooltip shows for every blank type.
            return true;
        }

        /// <see cref="SiIRestorationsConfiguration.DockbarRestorationSelectorMargin" />
        public virtual Thickness DockbarRestorationSelectorMargin
        {
            get
            {
                // This is a uniform zero margin on all four sides. Thickness is a struct, so
                // callers get their own copy.
                return new Thickness(0);
            }
        }

        /// <see cref="SiIRestorationsConfiguration.SortVisibleItemsByBlankID" />
        public virtual bool SortVisibleItemsByBlankID
        {
            get
            {
                // Visible items are not sorted by blank ID unless a derived configuration
                // overrides this property.
                return false;
            }
        }
    }
}
