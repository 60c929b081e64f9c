using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Converters
{
    /// <summary>
    /// Shows an element only in certain products. The bound value is ignored.
    /// </summary>
    public class SiCProductSpecificVisibilityConverter : MarkupExtension, IValueConverter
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

        #region IValueConverter Members
        /// <summary>
        /// value and parameter are not read; the result depends only on the current product.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visible;
            EProduct eProduct = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

            // Only InEOS, InLabCAMExpert and Precision show the element. Every other product,
            // including any product added later, gets Collapsed through the default branch.
            switch (eProduct)
            {
                case EProduct.InEOS:
                case EProduct.InLabCAMExpert:
                case EProduct.Precision:
                    visible = Visibility.Visible;
                    break;
                case EProduct.SiemensPrograms:
                case EProduct.Asistent:
                case EProduct.PrimescanOrthoVia:
                case EProduct.InFire:
                case EProduct.InLab:
                case EProduct.Primescan:
                case EProduct.InLab61Compatibility:
                case EProduct.InLabEMailGate:
                case EProduct.ScannerTester:
                case EProduct.InLabPerformanceMonarch:
                case EProduct.InLabPerformance:
                default:
                    visible = Visibility.Collapsed;
                    break;
            }

            return visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
