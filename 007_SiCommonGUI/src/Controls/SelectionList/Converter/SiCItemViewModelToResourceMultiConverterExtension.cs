/*
 * A markup extension and multi-value converter that runs each bound value through one shared
 * SiCItemViewModelToResourceConverter and returns the first result that is not UnsetValue.
 * ProvideValue returns the instance itself, so XAML can use it inline. ConvertBack throws, so a
 * two-way binding would fail when writing back.
 */
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Multi converter that uses the default resource converter
    /// and returns the first successful conversion
    /// </summary>
    public class SiCItemViewModelToResourceMultiConverterExtension : MarkupExtension, IMultiValueConverter
    {
        #region Private Members

        private SiCItemViewModelToResourceConverter _itemConverter = new SiCItemViewModelToResourceConverter();

        #endregion

        #region Contructor
        public SiCItemViewModelToResourceMultiConverterExtension()
        {           
        }
        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {            
            object returnValue = DependencyProperty.UnsetValue;
            // Values are tried in order and null ones are skipped. For values [null, A, B], where
            // A converts to UnsetValue and B to a brush, the brush is returned. A null result also
            // counts as success and stops the loop. With no usable value, the result stays
            // UnsetValue.
            foreach (object value in values)
            {
                if (value != null)
                {
                    // Convert with the standard converter
                    returnValue = _itemConverter.Convert(value, targetType, parameter, culture);

                    if (returnValue != DependencyProperty.UnsetValue)
                        break;
                }
            }
            
            return returnValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
