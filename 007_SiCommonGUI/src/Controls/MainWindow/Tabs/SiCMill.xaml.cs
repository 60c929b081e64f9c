/*
 * Mill tab control derived from SiCTabBase, with "LocationMill" as its location grid name. The
 * static constructor overrides the default style key so the style keyed by this type is applied.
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
    public class SiCMill : SiCTabBase
    {

        protected override String LocationGridName => "LocationMill";

        static SiCMill()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMill), new FrameworkPropertyMetadata(typeof(SiCMill)));
        }

        #region Constructors & Destructor

        public SiCMill()
        {
        }
        #endregion
  
    }
}
