using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Converters
{
    /// <summary>
    /// Picks one of two bound images depending on the running product. values[0] is the branded
    /// image and values[1] is the default image.
    /// </summary>
    public class SiCProductSpecificResourceSelector : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// When implemented in a derived class, returns a class that is used to provide the value when inserted in an element tree.
        /// </summary>
        /// <returns>
        /// The value to set on the property where the extension provides the value.
        /// </returns>
        /// <param name="serviceProvider">A class that can provide additional services.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #region IMultiValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two values are required; any other count gives UnsetValue.
            if (values.Length != 2)
            {
                return DependencyProperty.UnsetValue;
            }

            ImageSource isCEBranded = values[0] as ImageSource;
            ImageSource isDefault = values[1] as ImageSource;

            EProduct eProduct = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

            // Both images must resolve to an ImageSource before either one is chosen. If only one
            // is present, the result is still UnsetValue.
            if (isCEBranded != null && isDefault != null)
            {
                // Products not listed here fall through to UnsetValue, so they get no image.
                switch (eProduct)
                {
                    case EProduct.SiemensPrograms:
                    case EProduct.InFire:
                    case EProduct.InLab:
                    case EProduct.Primescan:
                        {
                            return isDefault;
                        }
                    case EProduct.InEOS:
                    case EProduct.Precision:
                        {
                            return isCEBranded;
                        }
                    default:
                        break;
                }
            }

            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
