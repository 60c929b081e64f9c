/*
 * Picks the icon resource for one restoration element in a multi-binding, taking the element from
 * values[0] and ignoring the rest. Blank elements that have a blank type get a blank icon. Other
 * elements get an icon chosen from their tooth numbers, type, design mode and layer. The parameter
 * selects a flat geometry icon or a bitmap.
 */
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;
using System.Windows;
using VelleVan.Consts;
using IMultiValueConverter = System.Windows.Data.IMultiValueConverter;
using MarkupExtension = System.Windows.Markup.MarkupExtension;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    /// <summary>
    /// Chooses the icon of a single restoration element, from values[0]. The parameter
    /// "Geometry" asks for the flat (geometry based) icon, anything else for the bitmap.
    /// </summary>
    public class SiCRestorationElementInfoToIconResourceConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty values array gives null here rather than an index error.
            var element = values.Length > 0 ? values[0] as SiCRestorationElementSelectorInfoViewModel : null;
            // Tooth numbers are formatted as text and parsed as uint, so a negative value gives
            // UnsetValue; for example 14 parses, -1 does not.
            if (element == null
                || !uint.TryParse(string.Format("{0}", element.ToothNumber), out uint toothNumber)
                || !uint.TryParse(string.Format("{0}", element.LastBridgeToothNumber), out uint lastBridgeToothNumber))
            {
                return DependencyProperty.UnsetValue;
            }

            // The match is exact and case-sensitive, so "geometry" gets the bitmap.
            var imageType = parameter?.ToString() == "Geometry" ? SiEImageType.FlatIcon : SiEImageType.BitmapImage;
            if (element.Type == EInterfaceRestorationType.eIRT_Blank && element.BlankType != EBlankType.NONE)
            {
                return SiCRestorationElementsRecourceNamesHelper.GetBlankElementResource(element.BlankType, imageType);
            }

            return SiCRestorationElementsRecourceNamesHelper.GetRestorationElementResource(toothNumber, lastBridgeToothNumber,
                element.Type, element.DesignMode, element.IsMultilayer, element.ElementLayer, imageType, false);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
