/*
 * Gives each dot-mask control a data context taken from the shared tooth selector controller.
 * Setting ToothNumber rebinds DataContext to the controller's Tooths entry at that index, so the
 * template inside the control binds against that one entry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controls
{
    public class SiCDotMask : Control
    {
        /// <summary>
        /// The default is 0, and the change callback runs only when the value changes. A mask whose
        /// ToothNumber stays 0 therefore gets no binding and keeps its inherited DataContext.
        /// </summary>
        public static readonly DependencyProperty ToothNumberProperty = DependencyProperty.Register("ToothNumber", typeof(int), typeof(SiCDotMask), new FrameworkPropertyMetadata(0, ToothNumberPropertyChanged));

        static SiCDotMask()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDotMask), new FrameworkPropertyMetadata(typeof(SiCDotMask)));
        }

        private static void ToothNumberPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SiCDotMask dotMask = d as SiCDotMask;

            if (dotMask != null)
            {
                // For ToothNumber 14 the path is "Tooths[14]", resolved on the controller
                // singleton; OneWay lets source updates reach DataContext but never writes back.
                string bindingPath = string.Format("Tooths[{0}]", e.NewValue);

                Binding binding = new Binding(bindingPath)
                {
                    Source = SiCToothSelectorController.Instance,
                    Mode = BindingMode.OneWay
                };

                dotMask.SetBinding(DataContextProperty, binding);
            }
        }

        public int ToothNumber
        {
            get
            {
                return (int)GetValue(ToothNumberProperty);
            }
            set
            {
                SetValue(ToothNumberProperty, value);
            }
        }
    }
}
