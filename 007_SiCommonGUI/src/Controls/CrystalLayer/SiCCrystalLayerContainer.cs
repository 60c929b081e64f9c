/*
 * Hosts the crystal layer together with a header bar and a dock bar, and exposes their live sizes
 * and the layer's visibility as dependency properties. OnApplyTemplate binds those properties to
 * named template parts. When the layer becomes visible, the change callback hides the child
 * windows through SiCWindowService; when it is hidden again, it unhides them.
 */
#region Using Directives
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using FenraNo.CustomControls;
#endregion

namespace SiCommonGUI.Controls.CrystalLayer
{
    /// <summary>
    /// Container for aligning crystal and non crystal layer.
    /// </summary>
    public class SiCCrystalLayerContainer : FenraNo.SiCContentControl
    {
        #region Deps
        /// <summary>
        /// Registered without metadata, so it reads 0.0 until OnApplyTemplate binds it to the dock
        /// bar's ActualHeight.
        /// </summary>
        public static readonly DependencyProperty DockBarHeightProperty =
            DependencyProperty.Register("DockBarHeight", typeof(double), typeof(SiCCrystalLayerContainer));

        public double DockBarHeight
        {
            get { return (double)base.GetValue(DockBarHeightProperty); }
            set { base.SetValue(DockBarHeightProperty, value); }
        }

        /// <summary>
        /// Dependency property for header bar height.
        /// </summary>
        public static readonly DependencyProperty HeaderBarHeightProperty =
            DependencyProperty.Register("HeaderBarHeight", typeof(double), typeof(SiCCrystalLayerContainer));

        public double HeaderBarHeight
        {
            get { return (double)base.GetValue(HeaderBarHeightProperty); }
            set { base.SetValue(HeaderBarHeightProperty, value); }
        }

        /// <summary>
        /// Dependency property for crystal layer visibility.
        /// </summary>
        public static readonly DependencyProperty CrystalLayerVisibilityProperty =
            DependencyProperty.Register("CrystalLayerVisibility", typeof(Visibility), typeof(SiCCrystalLayerContainer),
                new UIPropertyMetadata(Visibility.Collapsed, OnCrystalLayerVisibilityChanged));

        public Visibility CrystalLayerVisibility
        {
            get { return (Visibility)base.GetValue(CrystalLayerVisibilityProperty); }
            set { base.SetValue(CrystalLayerVisibilityProperty, value); }
        }

        /// <summary>
        /// Fires on every change of the bound value. Visible hides the child windows, and Hidden or
        /// Collapsed unhides them.
        /// </summary>
        private static void OnCrystalLayerVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null && e.NewValue is Visibility)
            {
                // The default is Collapsed, so the callback runs only once the bound layer's
                // visibility actually differs from it.
                if ((Visibility)e.NewValue == Visibility.Visible)
                {
                    SiCWindowService.HideAllChildWindows(d);
                }
                else
                {
                    SiCWindowService.UnhideAllChildWindows(d);
                }
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Create a static default style (meaning use the Generic.xaml defined style).
        /// </summary>
        static SiCCrystalLayerContainer()
        {
            // Points the default style key at this type, so the template that supplies the named
            // parts comes from the theme.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCrystalLayerContainer), new FrameworkPropertyMetadata(typeof(SiCCrystalLayerContainer)));
        }
        #endregion

        #region Access to Subviews
        /// <summary>
        /// Override for connect to named sub views.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ControlTemplate template = Template;
            FrameworkElement fw;

            // A part that is missing is skipped, and its property keeps its current value.
            if (null != (fw = template.FindName("headerBarCtrl", this) as FrameworkElement))
            {
                BindingOperations.SetBinding(this, SiCCrystalLayerContainer.HeaderBarHeightProperty,
                    new Binding() { Path = new PropertyPath(FrameworkElement.ActualHeightProperty), Source = fw });
            }

            if (null != (fw = template.FindName("dockBarCtrl", this) as FrameworkElement))
            {
                BindingOperations.SetBinding(this, SiCCrystalLayerContainer.DockBarHeightProperty,
                    new Binding() { Path = new PropertyPath(FrameworkElement.ActualHeightProperty), Source = fw });
            }

            // OneWay mirrors the layer's own Visibility into this property; setting
            // CrystalLayerVisibility locally would replace that binding.
            if (null != (fw = template.FindName("crystalLayer", this) as FrameworkElement))
            {
                BindingOperations.SetBinding(this, SiCCrystalLayerContainer.CrystalLayerVisibilityProperty,
                    new Binding() { Path = new PropertyPath(FrameworkElement.VisibilityProperty), Source = fw, Mode = BindingMode.OneWay });
            }
        }
        #endregion
    }
}
