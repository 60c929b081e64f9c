/*
 * Derives a MaxWidth from the layout width, two zoom button widths and the main window width. The
 * space left after a 10-unit button and both zoom buttons is halved, and the result is pinned to
 * 309 when it comes close. When the inputs do not fit, 250 is returned.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.Mill.DMU
{
    public class SiCSummaryLayoutToMaxWidthMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double dMaxWidth = 250;
            double dButtonWidth = 10;
            double dRightZoomButtonWidth = 40;
            double dCForm3Width = 309;

            // Five values are required, but only the first three are read, and each of those must
            // be a double; otherwise the 250 default stands. The main window must be a
            // SiCCommonMainWindow, or the cast throws.
            if (values.Length == 5 && values[0] is double && values[1] is double && values[2] is double)
            {
                double dLayoutWidth = (double)values[0];
                double dAllZoomButtonWidth = (double)values[1] + (double)values[2];
                double dCForm3WidthNow = ((SiCCommonMainWindow)Application.Current.MainWindow).ActualWidth;

                // Example: a layout of 700 with zoom buttons of 40 and 40 gives (700 - 10 - 80) /
                // 2 = 305. That exceeds 299, so a 760-wide window, 60 more than the layout and
                // thus over 40, pins the result to 309; at 730 it stays 305. Anything above 309 is
                // always cut to 309.
                dMaxWidth = (dLayoutWidth - dButtonWidth - dAllZoomButtonWidth) / 2.0;
                // im Desktop-Modus mit rechtem Zoom-Button ist die Breiten-Ausnahme bedingt über das größere Fenster
                if ((dMaxWidth > dCForm3Width ) || ( ((dMaxWidth > (dCForm3Width - dButtonWidth)) && ((dCForm3WidthNow - dLayoutWidth) > dRightZoomButtonWidth))))
                {
                    dMaxWidth = dCForm3Width;
                }
            }
            return dMaxWidth;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
