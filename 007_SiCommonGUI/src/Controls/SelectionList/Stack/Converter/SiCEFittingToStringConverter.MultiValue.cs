using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCEFittingToStringConverter" />
    /// </summary>
    partial class SiCEFittingToStringConverter : MarkupExtension, IMultiValueConverter
    {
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
        /// <param name="value">The value<see cref="object[]"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "";

            // Only a null array returns UnsetValue; fewer than two entries would throw on
            // indexing.
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (value[0] is EBlockAttributeFlags && value[1] is bool)
            {
                bool isActive = (bool)value[1];
                EBlockAttributeFlags flags = (EBlockAttributeFlags)value[0];
                // When inactive, or when the values have other types, the text is empty.
                if (isActive)
                {
                    // The flags are tested in order: height-ok takes priority over too-small when
                    // both bits are set.
                    if ((flags & EBlockAttributeFlags.eBAF_FittingHeightOk) > 0)
                    {
                        result = SiCLanguageManager.TranslateString("IDS_HeightOk");
                    }
                    else if ((flags & EBlockAttributeFlags.eBAF_FittingHeightTooSmall) > 0)
                    {
                        result = SiCLanguageManager.TranslateString("IDS_ToSmall");
                    }
                    else
                    {
                        // The switch compares the whole flags value, so it matches only when
                        // exactly one of these flags is set and nothing else; combinations give an
                        // empty string.
                        switch (flags)
                        {
                            case EBlockAttributeFlags.eBAF_EnableMillingMode:
                            case EBlockAttributeFlags.eBAF_FittingHeightTooBigMin:
                            case EBlockAttributeFlags.eBAF_FittingHeightTooBigMax:
                                result = SiCLanguageManager.TranslateString("IDS_Ok");
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetTypes">The targetTypes<see cref="Type[]"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object[]"/></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
