/*
 * Picks the image for a restoration element in a multi-binding. The first bound value supplies the
 * element's data and the second its selection state. A resource name is built from those values
 * through the resource helper and loaded with an "IDI_" prefix, falling back to a dummy icon.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCMultiLayerInfoToImageSourceConverter : MarkupExtension, IMultiValueConverter
    {
        #region public methods

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var item = values[0] as SiCRestorationElementSelectorInfoViewModel;
            if (item == null)
            {
                // UnsetValue lets the binding use its fallback or default value instead of a null
                // image.
                return DependencyProperty.UnsetValue;
            }
            // Treated as not selected if values[1] is not a boxed bool, e.g. UnsetValue while the
            // binding is still resolving.
            bool isSelected = values[1] is bool && (bool)values[1];
            // A negative or out-of-range tooth number makes this conversion throw instead of
            // yielding the fallback.
            var iToothNumber = System.Convert.ToUInt32(item.ToothNumber);
            var iLastBridgeToothNumber = System.Convert.ToUInt32(item.LastBridgeToothNumber);
            // TryFindResource returns null when the key is absent, so the final fallback can
            // itself be null.
            var img = Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");
            var resName = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(iToothNumber,
                iLastBridgeToothNumber,
                item.Type,
                item.DesignMode,
                isSelected,
                item.ElementLayer,
                SiEImageType.BitmapImage, true);
            return SiCRestorationElementsResourceNamesHelper.LoadResource($"IDI_{resName}") ?? img;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension, with no
        /// separate resource declaration.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

    }
}
