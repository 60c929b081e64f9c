using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for add device selection list items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SiCAddDeviceToResourceConverter : SiCTileResourceConverterBase
    {
        #region Methods

        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns UnsetValue for every input, so add device tiles take all their resources
            // from binding fallbacks.
            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
