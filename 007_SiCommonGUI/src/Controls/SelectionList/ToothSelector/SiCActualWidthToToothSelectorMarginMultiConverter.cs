using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using SiCommonGUI.Managers;

using FenraNo.Diagnostics;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    /// <summary>
    ///     Converter to calculate the Control's Margin. In particular it's the right side wich is supposed to stay "actual window's width / 2" away from the window.
    /// </summary>
    /// <remarks>
    ///     Always ensure the top and bottom Margins consist of 80 and 180!
    /// </remarks>
    public class SiCActualWidthToToothSelectorMarginMultiConverter : MarkupExtension, IMultiValueConverter
    {
        #region Base

        /// <summary>
        ///     Returns an instance of this converter for XAML (Set as StaticResource in Resources). 
        /// </summary>
        /// <param name="serviceProvider">XAML's service provider.</param>
        /// <returns>Instance of this converter.</returns>
        public override Object ProvideValue(IServiceProvider serviceProvider) => this;
        #endregion


        #region Public methods

        /// <summary>
        ///     Calculates the right margin value and puts it into a <see cref="Thickness"/> wich is finally returned.
        /// </summary>
        /// <param name="values">
        ///     <para>First parameter must be the actual window's width value.</para>
        ///     <para>Second parameter must be the actual control's width value.</para>
        ///     <para>Third parameter must be the actual control's parent's child count value. If this value is 0 the default Thickness is returned.</para>
        /// </param>
        /// <param name="targetType">Unused.</param>
        /// <param name="parameter">Unused.</param>
        /// <param name="culture">Unused.</param>
        /// <returns>A <see cref="Thickness"/> used as the control's margin.</returns>
        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            #region Init return

            // Every early return yields this value, which keeps the fixed top 80 and bottom 180
            // spacing.
            Thickness returnVal = new Thickness(0.0, 80.0, 0.0, 180.0);
            Double windowWidth;
            if (Application.Current?.MainWindow != null)
            {
                windowWidth = Application.Current.MainWindow.ActualWidth;
            }
            else
            {
                // Without a main window there is no width to measure, so the default margin is
                // used.
                return returnVal;
            }
            #endregion


            #region Check parameters for validity

            if (values == null || values.Length != 3)
            {
                return returnVal;
            }
            #endregion


            #region Check if Parent is not empty

            // Only a boxed Int32 count of zero skips the adjustment. A count of any other type
            // still goes through the calculation.
            if (values[2] is Int32 intValue)
            {
                if (intValue == 0)
                {
                    return returnVal;
                }
            }
            #endregion


            #region Calculate margin

            // Convert.ToInt32 throws on non-numeric or out-of-range input, such as an unset
            // binding value. The error is logged and the default margin is returned.
            try
            {
                // more like 100 but we need space for scroll bar space as well
                Int32 dockAreaWidth = System.Convert.ToInt32(SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.DockAreaWidth) + 100;
                Int32 width = System.Convert.ToInt32(values[1]);
                // The panel's right edge is half the window minus half the panel away from the
                // window centre, so this is how far it reaches into the dock area. Example: window
                // 1280, panel 600, dock 300+100=400 gives 400-(640-300)=60. Both halves are
                // truncated to whole numbers.
                Int32 marginRight = dockAreaWidth - ((Int32)(windowWidth / 2.0) - width / 2);
                // Only an actual overlap moves the panel. Otherwise the right margin stays 0.
                if (marginRight > 0)
                {
                    returnVal.Right = marginRight;
                }
            }
            catch (Exception ex)
            {
                SiCLogger.Log(SiELogLevel.Error, $"Exception occurred in {this.GetType().Name} - values: {string.Join("; ", values)}, parameter: {parameter}, windowWidth: {windowWidth}{Environment.NewLine}{ex}");
            }
            #endregion


            return returnVal;
        }

        /// <summary>
        ///     Interface method - Not implemented.
        /// </summary>
        /// <param name="value">Unused.</param>
        /// <param name="targetTypes">Unused.</param>
        /// <param name="parameter">Unused.</param>
        /// <param name="culture">Unused.</param>
        /// <returns>Throws <see cref="NotImplementedException"/>!</returns>
        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
