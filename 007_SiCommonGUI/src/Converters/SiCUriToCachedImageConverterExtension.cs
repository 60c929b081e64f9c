using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace SiCommonGUI.Converters
{
  /// <summary>
  /// This converter "prefetches" and caches images from their supplied uris.
  /// This is only for use with fixed images in icon resources, not for loading user content.
  /// </summary>
  public class SiCUriToCachedImageConverterExtension
    : MarkupExtension, IValueConverter
  {

    #region ctors
    public SiCUriToCachedImageConverterExtension()
    {
    }
    #endregion ctors

    #region MarkupExtension implementation
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }
    #endregion MarkupExtension implementation

    #region IValueConverter implementation
    // IValueConverter.Convert implementation
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return DependencyProperty.UnsetValue;
      }

      // An empty or relative string fails or returns UnsetValue; new Uri throws on relative or
      // malformed text.
      if (!string.IsNullOrEmpty(value.ToString()))
      {
        // BitmapCacheOption.OnLoad - this option will cache the image in memory for the application lifetime 
        // BitmapCreateOptions.IgnoreImageCache - this option will make sure new copy of images are loaded without using the application's in memory image cache 
        BitmapImage myBitmapImage = new BitmapImage();
        myBitmapImage.BeginInit();
        myBitmapImage.UriSource = new Uri(value.ToString());
        // OnLoad reads the whole file at EndInit, so the source stream or file is not held open
        // afterwards.
        myBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
        // IgnoreImageCache forces a fresh decode every time, even when the same URI has been
        // loaded before.
        myBitmapImage.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
        myBitmapImage.EndInit();
        return myBitmapImage;
      }

      return DependencyProperty.UnsetValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
    #endregion IValueConverter implementation
  }
}
