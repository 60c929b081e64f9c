/*
 * Turns a restoration element view model into a grouping key, so elements that share a bridge land
 * in one group and every other element gets a group of its own. A non-empty BridgeID that differs
 * from the element's own ID is returned as the key; otherwise a new Guid is made on each call, and
 * that Guid matches no other key. Any other input yields UnsetValue. ProvideValue returns the
 * instance, so it can be used inline as a markup extension, and ConvertBack throws, so it supports
 * one-way bindings only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCBridgeIdGroupConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = value as SiCRestorationElementSelectorInfoViewModel;

            if (viewModel == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Ordinal and case-sensitive: BridgeID "B1" with element ID "B1" gets a new Guid,
            // while "B1" with element ID "E7" returns "B1".
            if (string.Equals(viewModel.BridgeID, viewModel.RestorationElementID))
            {
                return Guid.NewGuid();
            }

            if (string.IsNullOrEmpty(viewModel.BridgeID))
            {
                return Guid.NewGuid();
            }

            return viewModel.BridgeID;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion MarkupExtension Members
    }
}
