/*
 * Maps a material group colour to a clip image from the application resources for an image
 * binding. The resource keys use the same suffixes as the toggle button's colour states; for
 * example, Available_01 gives IDI_Clip130 here and c130 there. ConvertBack only returns
 * UnsetValue.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill.DMU
{
    public class SiCMaterialToColorConverterExtension : MarkupExtension, IValueConverter
    {
        public SiCMaterialToColorConverterExtension() { }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
           return this;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object obj = DependencyProperty.UnsetValue;

            // A value of the enum type without a named member gives UnsetValue, and the binding
            // uses its fallback. Enum.IsDefined throws for null or for a value of an unrelated
            // type, so the binding has to supply the enum.
            if (Enum.IsDefined(typeof(SiEMaterialClassMPGroupColor), value))
            {
                switch ((SiEMaterialClassMPGroupColor)value)
                {
                    case SiEMaterialClassMPGroupColor.Required_03:
                        // TryFindResource returns null for a missing key, and the as cast gives
                        // null for a resource that is not a BitmapSource. Either way no image is
                        // shown and nothing throws.
                        obj = System.Windows.Application.Current.TryFindResource("IDI_ClipWhite") as System.Windows.Media.Imaging.BitmapSource;
                        break;
                    case SiEMaterialClassMPGroupColor.Preferred_02:
                        obj = System.Windows.Application.Current.TryFindResource("IDI_Clip6018") as System.Windows.Media.Imaging.BitmapSource;
                        break;
                    case SiEMaterialClassMPGroupColor.Required_01:
                        obj = System.Windows.Application.Current.TryFindResource("IDI_Clip425") as System.Windows.Media.Imaging.BitmapSource;
                        break;
                    case SiEMaterialClassMPGroupColor.Required_02:
                        obj = System.Windows.Application.Current.TryFindResource("IDI_Clip109") as System.Windows.Media.Imaging.BitmapSource;
                        break;
                    case SiEMaterialClassMPGroupColor.Required_04:
                        obj = System.Windows.Application.Current.TryFindResource("IDI_Clip2757") as System.Windows.Media.Imaging.BitmapSource;
                        break;
                    case SiEMaterialClassMPGroupColor.Available_01:
                        obj = System.Windows.Application.Current.TryFindResource("IDI_Clip130") as System.Windows.Media.Imaging.BitmapSource;
                        break;
                    case SiEMaterialClassMPGroupColor.Wait:
                    // Wait, None and any other defined member without a case return null rather
                    // than UnsetValue, so the image is cleared instead of falling back.
                    case SiEMaterialClassMPGroupColor.None:
                    default:
                        obj = null;
                        break;
                }
            }
            return obj;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object obj = DependencyProperty.UnsetValue;

            return obj;
        }
    }
}
