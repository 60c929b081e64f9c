/*
 * Maps a stack status to an image, returned as a brush or an image source depending on the
 * binding's target type. Only ALL_BLOCKS_MILLED and ALL_BLOCK_SCAN_FILES_FOUND produce an image,
 * and the other statuses give UnsetValue. FindImage chooses the lookup by target type. The two
 * finders ask SiCResourceHelper first and then fall back to a dummy icon from the application
 * resources.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCOrderStatusToImageSourceConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = DependencyProperty.UnsetValue;

            SiEStackStatus orderStatus;
            if (value != null && Enum.TryParse(value.ToString(), out orderStatus))
            {
                switch (orderStatus)
                {
                    // These statuses fall through with result still UnsetValue, so the target uses
                    // its fallback or default value.
                    case SiEStackStatus.ORDER_FOR_SELECTION:
                    case SiEStackStatus.BLOCKS_AVAILABLE:
                    case SiEStackStatus.BLOCK_SELECTED:
                        break;
                    case SiEStackStatus.ALL_BLOCKS_MILLED:
                        result = this.FindImage("IDI_StatusMilled", targetType);
                        break;
                    case SiEStackStatus.ALL_BLOCK_SCAN_FILES_FOUND:
                        result = this.FindImage("IDI_StatusPartlyFits", targetType);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// The target type is compared exactly, so only a target of type Brush or ImageSource gets
        /// an image; an object-typed target, for example, gets UnsetValue. If even the dummy lookup
        /// fails, UnsetValue is returned instead of null.
        /// </summary>
        protected object FindImage(string imageName, Type targetType)
        {
            object result = DependencyProperty.UnsetValue;

            if (targetType == typeof(Brush))
            {
                ImageBrush img = this.FindImageBrush(imageName);
                if (img != null)
                {
                    result = img;
                }
            }
            else if (targetType == typeof(ImageSource))
            {
                ImageSource img = this.FindImageSource(imageName);
                if (img != null)
                {
                    result = img;
                }
            }

            return result;
        }

        protected ImageBrush FindImageBrush(string resName)
        {
            ImageBrush brush = SiCResourceHelper.FindImageBrush(resName);
            if (brush != null)
            {
                return brush;
            }

            // This is the fallback when the helper finds nothing; TryFindResource and the as-cast
            // give null if the dummy is missing or is not an ImageBrush.
            return Application.Current.TryFindResource("IDI_DummyIcon45") as ImageBrush;
        }

        protected ImageSource FindImageSource(string resName)
        {
            ImageSource brush = SiCResourceHelper.FindImageSource(resName);
            if (brush != null)
            {
                return brush;
            }

            return Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45") as ImageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
