/*
 * Margin tab control derived from SiCTabBase that reports "LocationMargin" as its location grid
 * name. Its static constructor overrides the default style key, so the style keyed by this type
 * supplies its template.
 */
using VelleVan;
using VelleVan.Consts;
using VelleVan.Helper;
using SiCommonGUI.Defs;
using SiCommonGUI.ViewModels;
using FenraNo.DataGrid;
using FenraNo.Defs;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    public class SiCMargin : SiCTabBase
    {

        protected override String LocationGridName => "LocationMargin";

        static SiCMargin()
        {
	        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMargin), new FrameworkPropertyMetadata(typeof(SiCMargin)));
        }

        #region Constructors & Destructor

        public SiCMargin()
        {
        }
        #endregion
  
    }
}
