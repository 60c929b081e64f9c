using SiManagedCAMServerWrapper;
using System;
using System.Globalization;
using System.Runtime.Caching;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Converts the gui of an element to an image, if possible.
    /// </summary>
    public class SiCServerGUIDToImageBrushConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// One wrapper instance, created once and shared by all uses of this converter.
        /// </summary>
        private static SiCAMServerWrapper CAMServerWrapper = new SiCAMServerWrapper();

        /// <summary>
        /// Provides this converter as its own value.
        /// </summary>
        /// <param name="serviceProvider">GUI service provider.</param>
        /// <returns>This converter.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Converts a server gui from a string to an image brush.
        /// </summary>
        /// <param name="value">The value to convert. (string)</param>
        /// <param name="targetType">The type to convert to. Converter works for brushes.</param>
        /// <param name="parameter">-</param>
        /// <param name="culture">-</param>
        /// <returns>the downloaded image as ImageBrush or unset value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The target type must be exactly Brush; a binding whose target type is a subclass
            // such as ImageBrush gets the unset value.
            if (value == null || targetType != typeof(Brush))
            {
                return DependencyProperty.UnsetValue;
            }

            ImageBrush retVal = null;
            if (value is string)
            {
                string serverGuid = value as string;
                if (!string.IsNullOrEmpty(serverGuid))
                {
                    // The process-wide default cache is used, keyed by the plain id string, so
                    // entries are shared across all converter instances.
                    ObjectCache memCache = MemoryCache.Default;
                    retVal = memCache[serverGuid] as ImageBrush;
                    if (retVal == null)
                    {
                        bool isFallback;
                        retVal = CAMServerWrapper.DownloadImage(serverGuid, out isFallback);
                        // Fallback images are not cached, so the download is tried again on the
                        // next conversion. Only real server images are kept.
                        if (retVal != null && isFallback == false)
                        {
                            var policy = new CacheItemPolicy();
                            // Sliding expiration: each cache hit keeps the image for another day
                            // from that access.
                            policy.SlidingExpiration = TimeSpan.FromDays(1.0);
                            memCache.Set(serverGuid, retVal, policy);
                        }
                    }
                }
            }

            // Empty ids, non-string values and failed downloads all end here with the unset value.
            if (retVal != null)
            {
                return retVal;
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Converter from target to source is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
