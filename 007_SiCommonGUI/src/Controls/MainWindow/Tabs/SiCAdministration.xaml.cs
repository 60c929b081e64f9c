/*
 * Administration tab control derived from SiCTabBase. LocationGridName returns null, so it names
 * no location grid. The static constructor points the default style key at this type so its themed
 * template is picked up.
 */
using VelleVan;
using VelleVan.Consts;
using VelleVan.Helper;
using SiCommonGUI.Defs;
using SiCommonGUI.ViewModels;
using FenraNo.Defs;
using System;
using System.Windows;

namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    public class SiCAdministration : SiCTabBase
    {
        protected override String LocationGridName => null;


        static SiCAdministration()
        {

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAdministration), new FrameworkPropertyMetadata(typeof(SiCAdministration)));
        }


        #region Constructors & Destructor

        public SiCAdministration()
        {
        }
        #endregion

    }
}
