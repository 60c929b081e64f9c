/*
 * Turns the first bound value, a restoration element selector view model, into an image source for
 * that element. Both tooth numbers must parse as uint. After that, blank elements with a specific
 * blank type get a blank-type image, and all others get an image chosen by tooth, type, design
 * mode, multilayer flag and layer. Only values[0] is read, so any further bound values serve only
 * to make the binding re-evaluate.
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
    public class SiCRestorationElementInfoToImageSourceConverter : MarkupExtension, IMultiValueConverter
    {
        #region Public Methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion Public Methods

        #region IMultiValueConverter Membres

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects at least one value; null or a value of any other type returns UnsetValue so
            // the binding uses its fallback.
            if (!(values[0] is SiCRestorationElementSelectorInfoViewModel))
            {
                return DependencyProperty.UnsetValue;
            }

            var i_cOriginalRestorationElementSelection = values[0] as SiCRestorationElementSelectorInfoViewModel;
            uint i_cToothNumber;
            // A parse failure here returns UnsetValue, whereas the list-based bridge converter
            // returns null in the same case.
            if (!uint.TryParse(string.Format("{0}", i_cOriginalRestorationElementSelection.ToothNumber), out i_cToothNumber))
            {
                return DependencyProperty.UnsetValue;
            }

            uint i_cLastBridgeToothNumber;
            if (!uint.TryParse(string.Format("{0}", i_cOriginalRestorationElementSelection.LastBridgeToothNumber), out i_cLastBridgeToothNumber))
            {
                return DependencyProperty.UnsetValue;
            }

            // A blank whose BlankType is NONE does not get a blank-type image and falls through to
            // the tooth-based lookup.
            if (i_cOriginalRestorationElementSelection.Type == EInterfaceRestorationType.eIRT_Blank && i_cOriginalRestorationElementSelection.BlankType != EBlankType.NONE)
            {
                return SiCRestorationElementsRecourceNamesHelper.GetBlankElementResource(i_cOriginalRestorationElementSelection.BlankType, SiEImageType.BitmapImage);
            }

            // No dummy-icon fallback is applied: the helper's result is returned as it comes, null
            // included.
            return SiCRestorationElementsRecourceNamesHelper.GetRestorationElementResource(i_cToothNumber,
                i_cLastBridgeToothNumber,
                i_cOriginalRestorationElementSelection.Type,
                i_cOriginalRestorationElementSelection.DesignMode,
                i_cOriginalRestorationElementSelection.IsMultilayer,
                i_cOriginalRestorationElementSelection.ElementLayer, SiEImageType.BitmapImage, false);

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IMultiValueConverter Membres
    }
}
