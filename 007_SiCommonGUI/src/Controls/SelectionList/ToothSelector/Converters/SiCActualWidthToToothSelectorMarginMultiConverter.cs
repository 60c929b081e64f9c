/*
 * Computes the margin of the tooth selector so that its right edge clears the side panel's dock
 * area. It uses the main window width, the selector's actual width in values[1] and a dock area
 * count in values[2]. Every early exit, and any exception, returns the default thickness.
 */
using FenraNo.Converters;
using System;
using System.Globalization;
using SiCommonGUI.ViewModel.SidePanel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using FenraNo.Diagnostics;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Converters
{
    public class SiCActualWidthToToothSelectorMarginMultiConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// When implemented in a derived class, returns a class that is used to provide the value when inserted in an element tree.
        /// </summary>
        /// <returns>
        /// The value to set on the property where the extension provides the value.
        /// </returns>
        /// <param name="serviceProvider">A class that can provide additional services.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #region IMultiValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The default margin is 80 at the top, 180 at the bottom and 0 left and right; only
            // Right is ever changed.
            Thickness result = new Thickness(0, 80, 0, 180);
            double windowWidth;
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                windowWidth = Application.Current.MainWindow.ActualWidth;
            }
            else
            {
                return result;
            }

            if (values == null || values.Length != 3)
            {
                return result;
            }

            // A count of 0 returns the default margin with no right offset; a count that is not an
            // int is ignored and the calculation still runs.
            if (values[2] is int)
            {
                int dockAreaCount = (int)values[2];
                if (dockAreaCount == 0)
                {
                    return result;
                }
            }

            try
            {
                // Worked example: a DockAreaWidth of 300 gives 400. A 1200 wide window and a 500
                // wide selector then give 400 - (600 - 250) = 50 as the right margin. A result of
                // zero or less leaves Right at 0.
                int dockAreaWidth = System.Convert.ToInt32(Managers.SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.DockAreaWidth) + 100;
                int actualWidth = System.Convert.ToInt32(values[1]);
                int calculatedRight = dockAreaWidth - ((int)(windowWidth / 2) - actualWidth / 2);
                if (calculatedRight > 0)
                {
                    result.Right = calculatedRight;
                }
            }
            catch (Exception e)
            {
                // Conversion failures, such as a values[1] that Convert.ToInt32 cannot handle, are
                // logged together with the inputs, and the default margin is returned.
                SiCLogger.Log(SiELogLevel.Error, String.Format("Exception occurred in {0} - values: {1}, parameter: {2}, windowWidth: {3}{4}{5}", this.GetType().Name, String.Join("; ", values), parameter, windowWidth, Environment.NewLine, e));
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
