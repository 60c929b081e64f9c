/*
 * Acquisition tab control derived from SiCTabBase. It names "LocationAcquisitionPreview" as its
 * location grid, and its static constructor overrides the default style key so WPF applies the
 * style keyed by this type.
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
    public class SiCAcquisition : SiCTabBase
    {
        protected override String LocationGridName => "LocationAcquisitionPreview";

        static SiCAcquisition()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAcquisition), new FrameworkPropertyMetadata(typeof(SiCAcquisition)));
        }
        #region Constructors & Destructor

        public SiCAcquisition()
        {
        }
        #endregion
  
    }
}
