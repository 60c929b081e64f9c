/*
 * Background control for one tooth. Each new ToothNumber binds its DataContext one-way to the
 * matching Tooths entry of SiCToothSelectorController.Instance, so the background template reads
 * the same per-tooth data as SiCTooth.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controls
{
    /// <summary>
    /// Element für das Anzeigen von Zähnebackground im Cad Case Selector.
    /// </summary>
    public class SiCToothBG : Control
    {
        #region DependencyProperties

        /// <summary>
        /// Gets or sets the ToothNumber.
        /// </summary>
        public int ToothNumber
        {
            get { return (int)GetValue(ToothNumberProperty); }
            set { SetValue(ToothNumberProperty, value); }
        }

        /// <summary>
        /// Backing Dependency Property für Eigenschaft <see cref="SiCToothBG.ToothNumber"/>
        /// </summary>
        public static readonly DependencyProperty ToothNumberProperty =
            DependencyProperty.Register("ToothNumber", typeof(int), typeof(SiCToothBG)
            , new FrameworkPropertyMetadata(0, new PropertyChangedCallback(ToothNumberPropertyChanged)));
        #endregion

        /// <summary>
        /// Makes WPF use the theme style keyed by SiCToothBG instead of the generic Control style.
        /// </summary>
        static SiCToothBG()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToothBG), new FrameworkPropertyMetadata(typeof(SiCToothBG)));
        }

        /// <summary>
        /// The callback fires only when the value changes, so an element left at the default 0 gets
        /// no DataContext binding from it.
        /// </summary>
        private static void ToothNumberPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tooth = d as SiCToothBG;
            if (tooth != null)
            {
                // For example, ToothNumber 21 gives the binding path "Tooths[21]", an indexer
                // lookup on the controller's Tooths, with 21 as the argument.
                var path = string.Format("Tooths[{0}]", e.NewValue);
                var bind = new Binding(path) { Source = SiCToothSelectorController.Instance, Mode = BindingMode.OneWay };                
                // A later ToothNumber change replaces this binding, and any DataContext set
                // directly on the element is overwritten as well.
                tooth.SetBinding(FrameworkElement.DataContextProperty, bind);
            }
        }
    }
}
