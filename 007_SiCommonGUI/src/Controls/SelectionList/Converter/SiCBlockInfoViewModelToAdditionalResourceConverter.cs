/*
 * Chooses an add-on overlay for a block tile from its attribute value. Attrs is cast to
 * EBlockAttributeFlags and compared against five cases: Locked1, Locked2, Discontinued, Warning
 * and NotForCurrentUnit. Each of these gets the yellow exclamation icon, and any other value gives
 * null for Brush and ImageSource targets. An object target returns the translated "IDS_" text for
 * the attribute, or UnsetValue when the translation is null.
 */
using System;
using System.Globalization;
using System.Windows;
using VelleVan.Consts;
using VelleVan.Data;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCBlockInfoViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCBlockInfoViewModel item = value as SiCBlockInfoViewModel;

            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The cast keeps whatever integer Attrs holds. A value that combines two attributes
            // equals none of the case labels and so falls to the default.
            EBlockAttributeFlags attr = (EBlockAttributeFlags)item.Attrs;

            // Brush
            if (targetType == typeof(Brush))
            {
                ImageBrush returnIcon = null;
                switch (attr)
                {
                    case EBlockAttributeFlags.Locked1:
                    case EBlockAttributeFlags.Locked2:
                    case EBlockAttributeFlags.Discontinued:
                    case EBlockAttributeFlags.Warning:
                    case EBlockAttributeFlags.NotForCurrentUnit:
                        returnIcon = FindImageBrush("IDI_Addon_ExclamnationYellow80");
                        break;
                    default:
                        break;
                }

                // Null, unlike UnsetValue, is a real binding result, so the target property is set
                // to null instead of falling back.
                return returnIcon;

            }
            else if (targetType == typeof(ImageSource))
            {
                ImageSource returnIcon = null;
                switch (attr)
                {
                    case EBlockAttributeFlags.Locked1:
                    case EBlockAttributeFlags.Locked2:
                    case EBlockAttributeFlags.Discontinued:
                    case EBlockAttributeFlags.Warning:
                    case EBlockAttributeFlags.NotForCurrentUnit:
                        returnIcon = FindImageSource("IDI_Addon_ExclamnationYellow80");
                        break;
                    default:
                        break;
                }

                return returnIcon;
            }
            else if (targetType == typeof(object))
            {
                // convert text using resource manager       
                string text = SiCLanguageManager.TranslateString("IDS_" + attr, "");

                return (text ?? DependencyProperty.UnsetValue);
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }
        }

        #endregion
    }
}
