/*
 * Turns the collection of magazine burs bound to a control into a traffic-light brush, using the
 * BurFitness of the first bur whose IsSelected is true. Because it is a MarkupExtension that
 * returns itself, XAML can use it inline without a resource entry. The binding can only run one
 * way, since ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Windows.Media;

namespace SiCommonGUI.Controls.Mill.DMU
{
    public class SiCBurFitnessToColorConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) { return DependencyProperty.UnsetValue; }

            // A collection of any other type leaves list null. That case gives UnsetValue and the
            // binding falls back, just as an empty list or a list with no selected bur does.
            ObservableCollection<SiCMillDMUMagazineBur> list = value as ObservableCollection<SiCMillDMUMagazineBur>;

            if (list != null && list.Count > 0)
            {
                foreach (SiCMillDMUMagazineBur item in list)
                {
                    if (item.IsSelected)
                    {
                        UInt32 kfit = item.BurFitness;
                        // Only the first selected bur counts. Below 20 gives red, above 40 gives
                        // green, and 20 to 40 inclusive gives yellow. For example, 20 and 40 are
                        // both yellow and 41 is green. A new brush is created on each call.
                        if (kfit < 20)
                        {
                            SolidColorBrush result = new SolidColorBrush(Colors.Red);
                            return result;
                        }
                        else if (kfit > 40)
                        {
                            SolidColorBrush result = new SolidColorBrush(Colors.Green);
                            return result;
                        }
                        else
                        {
                            SolidColorBrush brsh = new SolidColorBrush(Colors.Yellow);
                            return brsh;
                        }
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
