/*
 * Stack design tab control derived from SiCTabBase, with "LocationStackDesign" as its location
 * grid name. The static constructor overrides the default style key so the style keyed by this
 * type supplies its template.
 */
using VelleVan;
using VelleVan.Consts;
using VelleVan.Helper;
using SiCommonGUI.Defs;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModels;
using FenraNo.Defs;
using FenraNo.Helper;
using FenraNo.Manager;
using System;
using System.Windows;

namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    public class SiCStackDesign : SiCTabBase
    {
        protected override String LocationGridName => "LocationStackDesign";

        /// <summary>
        /// base.OnApplyTemplate runs first. The "StackElementList" part is then looked up in the
        /// new template and stored in AboveSceneElementLeft, which becomes null if the part is
        /// missing or is not a FrameworkElement.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            AboveSceneElementLeft = Template.FindName("StackElementList", this) as FrameworkElement;
        }

        static SiCStackDesign()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackDesign), new FrameworkPropertyMetadata(typeof(SiCStackDesign)));
        }

        #region Constructors & Destructor

        public SiCStackDesign()
        {
        }
        #endregion
  
    }
}
