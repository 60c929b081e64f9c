/*
 * Restoration tab control based on SiCTabBase that names "LocationRestoration" as its location
 * grid. The static constructor overrides the default style key so WPF uses the style keyed by this
 * type.
 */
using VelleVan;
using VelleVan.Consts;
using VelleVan.Helper;
using SiCommonGUI.Defs;
using SiCommonGUI.ViewModels;

namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    public class SiCRestoration : SiCTabBase
    {

        protected override string LocationGridName => "LocationRestoration";

        static SiCRestoration()
        {
            System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRestoration), new System.Windows.FrameworkPropertyMetadata(typeof(SiCRestoration)));
        }

        #region Constructors & Destructor

        public SiCRestoration()
        {
        }
        #endregion
  
    }
}
