/*
 * Stack mill tab control derived from SiCTabBase. LocationGridName is null, so it names no
 * location grid. The static constructor overrides the default style key so WPF applies the style
 * keyed by this type.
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
    public class SiCStackMill : SiCTabBase
    {
        protected override String LocationGridName => null;


        static SiCStackMill()
        {

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackMill), new FrameworkPropertyMetadata(typeof(SiCStackMill)));
        }


        #region Constructors & Destructor

        public SiCStackMill()
        {
        }
        #endregion

    }
}
