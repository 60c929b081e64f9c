/*
 * Turns a pair of restoration element ID and mill progress parameters into a progress tooltip
 * entry. It serves as its own markup extension and converts one way only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    /// <summary>
    /// Turns the milling progress of a restoration element (its ID and progress) into its tooltip
    /// entry.
    /// </summary>
    public class SiCProgressParamsesToToolTipInfoConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value, or a pair whose parameters are null, gives UnsetValue; the null
            // check keeps the field reads below from failing.
            if (!(value is KeyValuePair<string, SiSNewMillUpdateProgressParams> progress) || progress.Value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            // The key becomes the element ID; dProgress and sProgressInfo pass through unchanged.
            return new SiCProgressRestorationInformation
            {
                RestorationElementId = progress.Key,
                Progress = progress.Value.dProgress,
                ProgressInfo = progress.Value.sProgressInfo
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
