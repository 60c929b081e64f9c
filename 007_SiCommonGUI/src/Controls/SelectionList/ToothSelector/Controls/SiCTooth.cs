/*
 * Control for one tooth. Setting ToothNumber rebinds its DataContext to the matching entry of
 * SiCToothSelectorController.Instance.Tooths, so the bindings in its template read that tooth's
 * data.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controls
{
    /// <summary>
    /// Element für das Anzeigen von Zähnen im Cad Case Selector.
    /// </summary>
    public class SiCTooth : Control
    { 
        /// <summary>
        /// Zahn Nummer
        /// </summary>
        public int ToothNumber
        {
            get { return (int)GetValue(ToothNumberProperty); }
            set { SetValue(ToothNumberProperty, value); }
        }
        /// <summary>
        /// Backing-Dependency Property für Eigenschaft ToothNumber
        /// </summary>
        public static readonly DependencyProperty ToothNumberProperty =
            DependencyProperty.Register("ToothNumber", typeof(int), typeof(SiCTooth)
            , new FrameworkPropertyMetadata(0, new PropertyChangedCallback(ToothNumberPropertyChanged)));

        /// <summary>
        /// Makes WPF look up the theme style keyed by SiCTooth rather than the plain Control style.
        /// </summary>
        static SiCTooth()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTooth), new FrameworkPropertyMetadata(typeof(SiCTooth)));
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so a tooth left at the default 0
        /// gets no binding from here.
        /// </summary>
        private static void ToothNumberPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tooth = d as SiCTooth;
            if (tooth != null)
            {
                // For example, ToothNumber 14 gives the path "Tooths[14]", which passes 14 as the
                // indexer argument on the controller's Tooths.
                var path = string.Format("Tooths[{0}]", e.NewValue);
                var bind = new Binding(path) { Source = SiCToothSelectorController.Instance, Mode = BindingMode.OneWay };                
                // Each change replaces any earlier DataContext binding or local value; OneWay
                // means the tooth never writes back to the controller.
                tooth.SetBinding(FrameworkElement.DataContextProperty, bind);
            }
        }
    }
}
