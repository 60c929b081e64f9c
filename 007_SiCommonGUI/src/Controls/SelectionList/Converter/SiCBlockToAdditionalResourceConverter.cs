/*
 * Produces an extra overlay resource for block selection list items, based on the item's Attrs
 * property. For the attribute values listed in the switches, the brush and image source targets
 * get the yellow exclamation add-on icon. Every other value gives null for those two targets. An
 * object target returns the translation of IDS_ + attribute name. Any other target type, a null
 * value or an item of another type give DependencyProperty.UnsetValue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;


namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter to create additional resource(s) for block selection list items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SiCBlockToAdditionalResourceConverter : SiCTileResourceConverterBase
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
            
            // This is an unboxing cast, so the Attrs property must hold a boxed
            // EBlockAttributeFlags. Attrs is read before the target type is checked, so this cast
            // runs for every target type.
            EBlockAttributeFlags attr = (EBlockAttributeFlags)item.GetProperty("Attrs");

            if (targetType == typeof(Brush))
            {
                ImageBrush brush = null;
                // The switch compares the whole value against single members. A value that
                // combines several flags matches no case, and the method then returns null rather
                // than UnsetValue.
                switch (attr)
                {
                    case EBlockAttributeFlags.VisPro:
                    case EBlockAttributeFlags.CorDiagnostics:
                    case EBlockAttributeFlags.CorTherapy:
                    case EBlockAttributeFlags.Experimental:
                    case EBlockAttributeFlags.Discontinued:
                        brush = FindImageBrush("IDI_Addon_ExclamnationYellow80");
                        break;
                }
                return brush;
            }
            if (targetType == typeof(ImageSource))
            {
                ImageSource source = null;
                switch (attr)
                {
                    case EBlockAttributeFlags.VisPro:
                    case EBlockAttributeFlags.CorDiagnostics:
                    case EBlockAttributeFlags.CorTherapy:
                    case EBlockAttributeFlags.Experimental:
                    case EBlockAttributeFlags.Discontinued:
                        source = FindImageSource("IDI_Addon_ExclamnationYellow80");
                        break;
                }
                return source;
            }

            // The label key uses the enum's ToString form, so an attribute named X is translated
            // from IDS_X. A null translation becomes UnsetValue, so the binding falls back instead
            // of showing null.
            if (targetType == typeof(object))
            {
                string translation = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + attr, "");
                return translation ?? DependencyProperty.UnsetValue;
            }
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
