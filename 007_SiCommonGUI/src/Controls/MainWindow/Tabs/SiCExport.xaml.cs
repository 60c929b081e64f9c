/*
 * Export tab control based on SiCTabBase, with "LocationExport" as its location grid name. The
 * static constructor overrides the default style key, so WPF looks up the style keyed by this
 * type.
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
    public class SiCExport : SiCTabBase
    {
        protected override String LocationGridName => "LocationExport";

        static SiCExport()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCExport), new FrameworkPropertyMetadata(typeof(SiCExport)));
        }

        #region Constructors & Destructor

        public SiCExport()
        {
        }
        #endregion
  
    }
}
