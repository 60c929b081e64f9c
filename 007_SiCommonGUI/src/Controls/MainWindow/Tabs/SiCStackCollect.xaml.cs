/*
 * Stack collection tab control based on SiCTabBase. It returns null for LocationGridName, naming
 * no location grid, and its static constructor redirects the default style key to this type for
 * its themed template.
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
    public class SiCStackCollect : SiCTabBase
    {
        protected override String LocationGridName => null;

        static SiCStackCollect()
        {

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackCollect), new FrameworkPropertyMetadata(typeof(SiCStackCollect)));
        }

        #region Constructors & Destructor

        public SiCStackCollect()
        {
        }
        #endregion

    }
}
