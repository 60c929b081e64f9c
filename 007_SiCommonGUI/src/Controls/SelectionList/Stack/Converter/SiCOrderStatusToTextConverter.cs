using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;

using FenraNo.Manager;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCOrderStatusToTextConverter" />
    /// </summary>
    public class SiCOrderStatusToTextConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Member

        /// <summary>
        /// Provides the value
        /// </summary>
        /// <param name="serviceProvider">The <see cref="IServiceProvider"/></param>
        /// <returns>The <see cref="object"/></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String result = String.Empty;
            SiEStackStatus eStatus;

            // The value is parsed from its ToString text, so both the enum itself and its name as
            // a string are accepted; unknown text or null gives an empty string.
            if (value != null && Enum.TryParse(value.ToString(), out eStatus))
            {
                // Any other parsed state also falls through to an empty string.
                switch (eStatus)
                {
                    // Uninitialized and in-design states deliberately show no text.
                    case SiEStackStatus.eSS_uninitialized:
                    case SiEStackStatus.eSS_inDesign:
                        break;
                    case SiEStackStatus.eSS_scanned:
                        // The key is built from the enum name, so eSS_scanned looks up
                        // IDS_eSS_scanned; renaming an enum member changes the resource key it
                        // needs.
                        result = SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", eStatus));
                        break;
                    case SiEStackStatus.eSS_waitingForManufacturing:
                        result = SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", eStatus));
                        break;
                    case SiEStackStatus.eSS_waitingToBePrepared:
                        result = SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", eStatus));
                        break;
                    case SiEStackStatus.eSS_active:
                        result = SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", eStatus));
                        break;
                }


            }

            return result;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This converter is meant for one-way bindings only; a two-way binding would throw
            // here.
            throw new NotImplementedException();
        }
        #endregion
    }
}
