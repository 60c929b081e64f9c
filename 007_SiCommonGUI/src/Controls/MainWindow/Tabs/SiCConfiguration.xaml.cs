/*
 * Configuration tab control based on SiCTabBase. It supplies null as its location grid name, and
 * it overrides the default style key in its static constructor so the style keyed by this type
 * supplies its template.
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
    public class SiCConfiguration : SiCTabBase
    {
        protected override String LocationGridName => null;

        static SiCConfiguration()
        {

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCConfiguration), new FrameworkPropertyMetadata(typeof(SiCConfiguration)));
        }


        #region Constructors & Destructor

        public SiCConfiguration()
        {
        }
        #endregion

    }
}
