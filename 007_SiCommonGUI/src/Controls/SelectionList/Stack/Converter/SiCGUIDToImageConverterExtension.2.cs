using SiCommonGUI.ViewModel.Data;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using VelleVan;
using SiCommonGUI.Helpers;
using System.Collections.Generic;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCGUIDToImageConverterExtension" />
    /// </summary>
    public class SiCGUIDToImageConverterExtension : MarkupExtension, IValueConverter
    {
        public SiCGUIDToImageConverterExtension()
        {
        }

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
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object Convert(object value, Type targetType,
                          object parameter, System.Globalization.CultureInfo culture)
        {
            object result = DependencyProperty.UnsetValue;

            // A null value and any object that is not a SiCStackBlockInfoViewModel give
            // UnsetValue.
            if (value == null)
            {
                return result;
            }

            SiCStackBlockInfoViewModel stackBlockInfo = value as SiCStackBlockInfoViewModel;

            if (stackBlockInfo != null)
            {
                string guid = stackBlockInfo.PreviewGUID;
                // Blocks without a preview GUID show no image.
                if (!String.IsNullOrEmpty(guid))
                {
                    ImageBrush brush = SetBrushFromGUID(guid);
                    if (brush != null)
                    {
                        // Only the image source is returned, not the brush, because the bound
                        // target takes an ImageSource.
                        return brush.ImageSource;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null whenever the bitmap cannot be cloned or turned into an image source; all
        /// exceptions are swallowed.
        /// </summary>
        public ImageBrush SetBrushFromGUID(string guid)
        {
            try
            {
                VelleVan.SiCAPIResourceManager resourceManager = VelleVan.SiCAPIResourceManager.Instance;
                // The handle is deleted only on the success path below.
                IntPtr hBitmap = resourceManager.CloneCoreBitmap(guid);
                // A zero handle means no bitmap is available for this GUID.
                if (hBitmap != IntPtr.Zero) {

                    ImageBrush brush = null;

                    try
                    {
                        ImageSource imageSource = resourceManager.CreateBitmapSource(hBitmap);
                        brush = new ImageBrush(imageSource);
                    }
                    catch (Exception)
                    {
                    }

                    // If CreateBitmapSource threw, brush is still null here and the outer catch
                    // turns that into a null result.
                    if (brush.ImageSource != null)
                    {
                        // the bitmap handle is no longer needed once the image source exists
                        SiCWin32Helper.DeleteObject(hBitmap);
                        return brush;
                    }
                }
            }
            catch (Exception)
            {}

            return null;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object ConvertBack(object value, Type targetType,
                           object parameter, System.Globalization.CultureInfo culture)
        {
            object result = DependencyProperty.UnsetValue;
            return result;
        }
    }
}
