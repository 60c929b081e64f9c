/*
 * Supplies a material tile's picture, automation id and name. ImageID is either one of the two
 * favourite keys from SiSMaterial, which is looked up directly as a resource key, or it is handed
 * to SetBrushFromGUID. When neither gives an image, the generic IDI_Material80 picture is used.
 * The strings come from MaterialID and MaterialName, and unhandled cases return
 * DependencyProperty.UnsetValue.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCMaterialToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

            string materialImageID = item.GetProperty("ImageID") as string;

            if (targetType == typeof(Brush))
            {

                if (!string.IsNullOrEmpty(materialImageID))
                {
                    // The favourite keys are checked first, so they are resolved from resources
                    // and never passed to SetBrushFromGUID.
                    if (materialImageID.Equals(VelleVan.Consts.SiSMaterial.GetMaterialFavoritDefinedKey())
                        || materialImageID.Equals(VelleVan.Consts.SiSMaterial.GetMaterialFavoritUndefinedKey()))
                    {
                        return FindImageBrush(materialImageID.ToString());
                    }

                    ImageBrush bitmap = SetBrushFromGUID(materialImageID);

                    if (bitmap != null)
                    {
                        return bitmap;
                    }
                }
                // A null or empty ImageID, or no brush from SetBrushFromGUID, gives the default
                // material picture.
                return FindImageBrush("IDI_Material80");
            }
            else if (targetType == typeof(ImageSource))
            {
                if (!string.IsNullOrEmpty(materialImageID))
                {
                    if (materialImageID.Equals(VelleVan.Consts.SiSMaterial.GetMaterialFavoritDefinedKey())
                        || materialImageID.Equals(VelleVan.Consts.SiSMaterial.GetMaterialFavoritUndefinedKey()))
                    {
                        return FindImageSource(materialImageID.ToString());
                    }

                    // Same rule as the Brush branch, returning the brush's ImageSource.
                    ImageBrush bitmap = SetBrushFromGUID(materialImageID);
                    if (bitmap != null)
                        return bitmap.ImageSource;
                }
                return FindImageSource("IDI_Material80");
            }
            else if (targetType == typeof(string))
            {
                if (parameter != null)
                {
                    if (parameter.Equals("AutomationID"))
                    {
                        // A missing or non-string MaterialID gives an empty id rather than
                        // UnsetValue.
                        return item.GetProperty("MaterialID") as string ?? string.Empty;
                    }
                }

                // Any object is accepted as the name through ToString; a null name returns
                // UnsetValue.
                object materialName = item.GetProperty("MaterialName");
                if (materialName != null)
                {
                    return materialName.ToString();
                }
            }
            return DependencyProperty.UnsetValue;
        }
    }
}
