/*
 * Supplies resources for ortho export selection list items, based on the item's ItemFunction enum.
 * Image keys are IDI_ + function name + 80, so a function named X uses IDI_X80. Labels come from
 * the application resource IDS_ + function name. Conversion runs only when the parameter is null
 * or AutomationID; any other parameter, a null value, an item of another type or an unlisted
 * target type give DependencyProperty.UnsetValue.
 */
using VelleVan.Consts;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create resource(s) for SiCOrthoExportSelectionListItem.
    /// </summary>
    public class SiCOrthoExportToResourceConverter : SiCTileResourceConverterBase
    {
        #region Methods

        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCSelectionListItemAutoModel item = value as SiCSelectionListItemAutoModel;
            if (item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // This is an unboxing cast, so ItemFunction must hold a boxed
            // SiEOrthoExportItemFunction. It runs before the parameter gate, so it runs for every
            // item that passes the type check.
            SiEOrthoExportItemFunction function = (SiEOrthoExportItemFunction)item.GetProperty("ItemFunction");

            // The AutomationID parameter passes this gate, so the image targets also answer with
            // the normal icon for it. Only the string branch treats AutomationID differently.
            if (parameter == null || parameter.Equals("AutomationID"))
            {
                if (targetType == typeof(Brush))
                {
                    return FindImageBrush("IDI_" + function.ToString() + "80");
                }
                if (targetType == typeof(ImageSource))
                {
                    ImageBrush result = FindImageBrush("IDI_" + function.ToString() + "80");
                    if (result != null)
                    {
                        return result.ImageSource;
                    }
                    else
                    {
                        return FindImageSource("IDI_" + function.ToString() + "80");
                    }
                }
                if (targetType == typeof(string))
                {
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        // The enum name is returned as a string, matching the target type.
                        return function.ToString();
                    }
                    // TryFindResource returns null when the key is missing, and the as cast
                    // returns null for a resource that is not a string. In both cases the binding
                    // receives null here, not UnsetValue.
                    return Application.Current.TryFindResource("IDS_" + function.ToString()) as string;
                }
            }

            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
