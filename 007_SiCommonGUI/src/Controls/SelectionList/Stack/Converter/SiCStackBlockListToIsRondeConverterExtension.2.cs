using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;

using FenraNo.Manager;
using FenraNo.Collection;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCStackBlockListToIsRondeConverterExtension" />
    /// </summary>
    public class SiCStackBlockListToIsRondeConverterExtension : MarkupExtension, IValueConverter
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
        public object Convert(object value, Type targetType,
                          object parameter, System.Globalization.CultureInfo culture)
        {
            // An empty collection also yields UnsetValue.
            object result = DependencyProperty.UnsetValue;

            // Only this exact collection type is handled; other values give UnsetValue.
            if (value is SiCObservableCollection<SiCBlockInfoViewModel>)
            {
                SiCObservableCollection<SiCBlockInfoViewModel> pSiCObservableCollection = (SiCObservableCollection<SiCBlockInfoViewModel>)value;

                // With several blocks the IsRonde of the selected one is used; if more than one is
                // selected the last one wins, and if none is selected the result stays UnsetValue.
                if (pSiCObservableCollection.Count > 1)
                {
                    foreach (SiCBlockInfoViewModel info in pSiCObservableCollection)
                    {
                        if (info.IsSelected)
                        {
                            result = info.IsRonde;
                        }
                    }
                }
                else if (pSiCObservableCollection.Count == 1)
                {
                    result = pSiCObservableCollection[0].IsRonde;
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
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Object result = DependencyProperty.UnsetValue;
            return result;
        }
        #endregion
    }
}
