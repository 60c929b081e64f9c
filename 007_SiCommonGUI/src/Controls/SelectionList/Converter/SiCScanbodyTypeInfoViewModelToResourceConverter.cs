/*
 * Turns selection-list tile view models into the values a tile binds to, choosing the result by
 * the binding's target type: a Brush, an ImageSource or a display string. Each converter casts the
 * bound value to its own view-model type and gives no real result for a null value or a value of
 * another type. Image keys are built from the IDI_ prefix and a size suffix, then passed to the
 * base class's FindImageBrush. For ImageSource targets the found brush's ImageSource is used, and
 * FindImageSource is tried when no brush is found. Strings are either a name or ID read from the
 * view model, a key with the IDS_ prefix passed to SiCLanguageManager.TranslateString, or an
 * automation identifier chosen by the converter parameter.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Media;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Unlike the other converters in this file, this one returns null rather than UnsetValue for
    /// input it cannot handle. The target property is therefore set to null instead of falling back
    /// to the binding's FallbackValue or the property's default.
    /// </summary>
    internal class SiCScanBodyOnePieceInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var scanbodyOnePieceInfo = value as SiCScanBodyOnePieceInfoViewModel;

            if (scanbodyOnePieceInfo == null)
            {
                return null;
            }

            // A Brush target always uses the 80 key. Only the ImageSource branch looks at the
            // Small parameter.
            if (targetType == typeof(Brush))
            {
                return FindImageBrush(@"IDI_OnePieceScanbody80");
            }
            else if (targetType == typeof(ImageSource))
            {
                // The parameter's own Equals decides the match, so a string parameter "Small"
                // selects the 45 key, while a missing or different parameter uses the 80 key.
                if (parameter != null && parameter.Equals("Small"))
                {
                    var brush = FindImageBrush(@"IDI_OnePieceScanbody45");
                    if (brush != null)
                    {
                        return brush.ImageSource;
                    }
                    else
                    {
                        return FindImageSource(@"IDI_OnePieceScanbody45");
                    }
                }
                else
                {
                    var brush = FindImageBrush(@"IDI_OnePieceScanbody80");
                    if (brush != null)
                    {
                        return brush.ImageSource;
                    }
                    else
                    {
                        return FindImageSource(@"IDI_OnePieceScanbody80");
                    }
                }
            }
            else if (targetType == typeof(string))
            {
                // A null ScanBodyName falls through to the final return and gives null, as does
                // any other target type.
                if (scanbodyOnePieceInfo.ScanBodyName != null)
                {
                    return scanbodyOnePieceInfo.ScanBodyName;
                }
            }

            return null;
        }
    }

    public class SiCScanbodyTypeInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var scanbodyTypeInfo = value as SiCScanbodyTypeInfoViewModel;

            if (scanbodyTypeInfo == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // ScanbodyType goes into the keys through its string form. For a value whose text is
            // Foo, the image key is IDI_Foo80 and the translation key is IDS_Foo.
            var scanbodyType = scanbodyTypeInfo.ScanbodyType;

            if (targetType == typeof(Brush))
            {
                return FindImageBrush(@"IDI_" + scanbodyType + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                var brush = FindImageBrush(@"IDI_" + scanbodyType + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource(@"IDI_" + scanbodyType + "80");
                }
            }
            else if (targetType == typeof(string))
            {
                // The AutomationID parameter returns the untranslated ScanbodyType text, so the
                // identifier does not depend on the UI language.
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    return scanbodyType.ToString();
                }
                else
                {
                    object s = FenraNo.Manager.SiCLanguageManager.TranslateString(@"IDS_" + scanbodyType, "");
                    // If TranslateString gives null, the raw ScanbodyType value is returned in
                    // place of a translated label.
                    if (s != null)
                    {
                        return s.ToString();
                    }
                    else
                    {
                        return scanbodyType;
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }

    public class SiCShadeColorInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The result starts as UnsetValue and is changed only when a branch produces
            // something. Every unmatched case (null value, other type, other target type, null
            // name without the AutomationID parameter) therefore ends in UnsetValue through the
            // single return.
            object result = DependencyProperty.UnsetValue;

            if (value != null)
            {
                var shadeColorInfo = value as SiCShadeColorInfoViewModel;
                // The ?. operator reads the name before the type check without throwing when the
                // cast fails; the name is only used inside the checked block.
                String shadeColorName = shadeColorInfo?.ShadeColorName;
                if (shadeColorInfo != null)
                {
                    if (targetType == typeof(Brush))
                    {
                        result = FindImageBrush(@"IDI_ShadeColor80");
                    }
                    else if (targetType == typeof(ImageSource))
                    {
                        var brush = FindImageBrush(@"IDI_ShadeColor80");
                        if (brush != null)
                        {
                            result = brush.ImageSource;
                        }
                        else
                        {
                            result = FindImageSource(@"IDI_ShadeColor80");
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // For an ID of 7 this gives ShadeColor_ID7. The ID is used even when
                            // the name is null.
                            result = string.Format(@"ShadeColor_ID{0}", shadeColorInfo.ID);
                        }
                        else if(shadeColorName != null)
                        {
                            result = shadeColorName.ToString();
                        }
                    }
                }
            }

            return result;
        }
    }

    public partial class SiCShadeGroupInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
    }

    public partial class SiCShadeGuideInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
    }

    public class SiCThumbnailFilterInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var thumbnailFilterInfo = value as SiCThumbnailFilterInfoViewModel;

            if (thumbnailFilterInfo == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The ThumbnailFilter value fills the key scheme through string concatenation: IDI_
            // plus the value plus 80 for images, and IDS_ plus the value for the label.
            var thumbnailFilter = thumbnailFilterInfo.ThumbnailFilter;

            if (targetType == typeof(Brush))
            {
                return FindImageBrush(@"IDI_" + thumbnailFilter + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                var brush = FindImageBrush(@"IDI_" + thumbnailFilter + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource(@"IDI_" + thumbnailFilter + "80");
                }
            }
            else if (targetType == typeof(string))
            {
                // The TranslateString result is returned as it is. Unlike the scanbody converter,
                // nothing falls back to the raw filter text when the result is null.
                return FenraNo.Manager.SiCLanguageManager.TranslateString(@"IDS_" + thumbnailFilter, "");
            }

            return DependencyProperty.UnsetValue;
        }
    }

    public class SiCThumbnailInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            var thumbnailInfo = value as SiCThumbnailInfoViewModel;

            if (thumbnailInfo == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Each call builds a new ImageBrush around the image that SiCGuidToImageBrushHelper
            // returns for the thumbnail GUID. An empty GUID, or a null result from the helper,
            // falls through to UnsetValue. ImageSource targets get no branch here, so they also
            // end in UnsetValue.
            if (targetType == typeof(Brush))
            {
                var imageBrush = new ImageBrush();
                var thumbnailGuid = thumbnailInfo.GUID;
                if (thumbnailGuid.Length > 0)
                {
                    var bitmapSource = Helpers.SiCGuidToImageBrushHelper.GetImageBrushFromGuid(thumbnailGuid);

                    if (bitmapSource != null)
                    {
                        imageBrush.ImageSource = bitmapSource;
                        if (imageBrush != null)
                        {
                            return imageBrush;
                        }
                    }
                }
            }
            else if (targetType == typeof(string))
            {
                // A string is produced only for the parameters AutomationID, Number and Time. A
                // null or unrecognised parameter ends in UnsetValue.
                if (parameter != null)
                {
                    if (parameter.Equals("AutomationID"))
                    {
                        // String concatenation treats a null number as empty, so a thumbnail with
                        // no number still gets the identifier Thumbnail_.
                        string thumbnailNumber = thumbnailInfo.ThumbnailNumber;
                        return "Thumbnail_" + thumbnailNumber;
                    }
                    else if (parameter.Equals("Number"))
                    {
                        // A null number falls through to UnsetValue, unlike the AutomationID case
                        // above.
                        if (thumbnailInfo.ThumbnailNumber != null)
                        {
                            return thumbnailInfo.ThumbnailNumber;
                        }
                    }
                    else if (parameter.Equals("Time"))
                    {
                        // A null time also falls through to UnsetValue.
                        if (thumbnailInfo.ThumbnailTime != null)
                        {
                            return thumbnailInfo.ThumbnailTime;
                        }
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }
    }

    public class SiCThumbnailModifyInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var thumbnailModifyInfo = value as SiCThumbnailModifyInfoViewModel;

            if (thumbnailModifyInfo == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // ThumbnailModify fills the same IDI_ plus value plus 80 and IDS_ plus value key
            // scheme as the thumbnail filter converter.
            var thumbnailModify = thumbnailModifyInfo.ThumbnailModify;

            if (targetType == typeof(Brush))
            {
                return FindImageBrush(@"IDI_" + thumbnailModify + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                var brush = FindImageBrush(@"IDI_" + thumbnailModify + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource(@"IDI_" + thumbnailModify + "80");
                }
            }
            else if (targetType == typeof(string))
            {
                // The translation is returned without a null fallback, so a null result reaches
                // the target as null rather than as UnsetValue.
                return FenraNo.Manager.SiCLanguageManager.TranslateString(@"IDS_" + thumbnailModify, "");
            }

            return DependencyProperty.UnsetValue;
        }
    }

    public class SiCThumbnailOptionsInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var thumbnailOptionsInfo = value as SiCThumbnailOptionsInfoViewModel;

            if (thumbnailOptionsInfo == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // ThumbnailOptions is turned into keys the same way, so the image and label keys for
            // an option differ only in prefix and suffix.
            var thumbnailOptions = thumbnailOptionsInfo.ThumbnailOptions;

            if (targetType == typeof(Brush))
            {
                return FindImageBrush(@"IDI_" + thumbnailOptions + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                var brush = FindImageBrush(@"IDI_" + thumbnailOptions + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource(@"IDI_" + thumbnailOptions + "80");
                }
            }
            else if (targetType == typeof(string))
            {
                // As with the other thumbnail converters, there is no fallback when the
                // translation comes back null.
                return FenraNo.Manager.SiCLanguageManager.TranslateString(@"IDS_" + thumbnailOptions, "");
            }

            return DependencyProperty.UnsetValue;
        }
    }

    public class SiCThumbnailSelectInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var thumbnailSelectInfo = value as SiCThumbnailSelectInfoViewModel;

            if (thumbnailSelectInfo == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // ThumbnailSelect fills the same key scheme: IDI_ plus value plus 80 for images and
            // IDS_ plus value for the label.
            var thumbnailSelect = thumbnailSelectInfo.ThumbnailSelect;

            if (targetType == typeof(Brush))
            {
                return FindImageBrush(@"IDI_" + thumbnailSelect + "80");
            }
            else if (targetType == typeof(ImageSource))
            {
                var brush = FindImageBrush(@"IDI_" + thumbnailSelect + "80");
                if (brush != null)
                {
                    return brush.ImageSource;
                }
                else
                {
                    return FindImageSource(@"IDI_" + thumbnailSelect + "80");
                }
            }
            else if (targetType == typeof(string))
            {
                // The translated text is returned directly, with no fallback to the raw
                // ThumbnailSelect value.
                return FenraNo.Manager.SiCLanguageManager.TranslateString(@"IDS_" + thumbnailSelect, "");
            }

            return DependencyProperty.UnsetValue;
        }
    }

    public class SiCTiBaseCompanyInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the single-result pattern, so a null value, another type, another target type
            // or a null name with no AutomationID parameter all return UnsetValue.
            object result = DependencyProperty.UnsetValue;

            if (value != null)
            {
                var tiBaseCompanyInfo = value as SiCTiBaseCompanyInfoViewModel;

                if (tiBaseCompanyInfo != null)
                {
                    if (targetType == typeof(Brush))
                    {
                        // Every company shares the same fixed image key. Only the string output
                        // tells one company from another.
                        result = FindImageBrush(@"IDI_TiBaseCompany80");
                    }
                    else if (targetType == typeof(ImageSource))
                    {
                        var brush = FindImageBrush(@"IDI_TiBaseCompany80");
                        if (brush != null)
                        {
                            result = brush.ImageSource;
                        }
                        else
                        {
                            result = FindImageSource(@"IDI_TiBaseCompany80");
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // For an ID of 12 this gives TiBaseCompany_ID12. The ID is used
                            // whether or not a name is set.
                            result = string.Format(@"TiBaseCompany_ID{0}", tiBaseCompanyInfo.ID);
                        }
                        else if (tiBaseCompanyInfo.Name != null)
                        {
                            result = tiBaseCompanyInfo.Name;
                        }
                    }
                }
            }

            return result;
        }
    }

    public class SiCTiBaseInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The result stays UnsetValue unless one of the branches below assigns it.
            object result = DependencyProperty.UnsetValue;

            if (value != null)
            {
                var tiBaseInfo = value as SiCTiBaseInfoViewModel;

                if (tiBaseInfo != null)
                {
                    // No value is assigned for a Brush target, so this converter returns
                    // UnsetValue for brushes and offers its image only as an ImageSource.
                    if (targetType == typeof(Brush))
                    {
                    }
                    else if (targetType == typeof(ImageSource))
                    {
                        // A string parameter "Small" picks the 45 keys; any other parameter, or
                        // none, picks the 80 keys. Either way the brush's ImageSource is tried
                        // before FindImageSource.
                        if (parameter != null && parameter.Equals("Small"))
                        {
                            var brush = FindImageBrush(@"IDI_TiBase45");
                            if (brush != null)
                            {
                                result = brush.ImageSource;
                            }
                            else
                            {
                                result = FindImageSource(@"IDI_TiBase45");
                            }
                        }
                        else
                        {
                            var brush = FindImageBrush(@"IDI_TiBase80");
                            if (brush != null)
                            {
                                result = brush.ImageSource;
                            }
                            else
                            {
                                result = FindImageSource(@"IDI_TiBase80");
                            }
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // For a TiBaseID of 3 this gives TiBase_ID3. Without the AutomationID
                            // parameter the name is used, and a null name leaves UnsetValue.
                            result = string.Format(@"TiBase_ID{0}", tiBaseInfo.TiBaseID);
                        }
                        else if (tiBaseInfo.TiBaseName != null)
                        {
                            result = tiBaseInfo.TiBaseName;
                        }
                    }
                }
            }

            return result;
        }
    }

    public class SiCTiScanInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Follows the same single-result pattern as the TiBase converter, but a Brush target
            // does get an image here.
            object result = DependencyProperty.UnsetValue;

            if (value != null)
            {
                var tiScanInfo = value as SiCTiScanInfoViewModel;

                if (tiScanInfo != null)
                {
                    if (targetType == typeof(Brush))
                    {
                        // A Brush target always uses the 80 key whatever the parameter; only
                        // ImageSource switches to 45 when the parameter is Small.
                        result = FindImageBrush(@"IDI_Scanbody80");
                    }
                    else if (targetType == typeof(ImageSource))
                    {
                        if (parameter != null && parameter.Equals("Small"))
                        {
                            var brush = FindImageBrush(@"IDI_Scanbody45");
                            if (brush != null)
                            {
                                result = brush.ImageSource;
                            }
                            else
                            {
                                result = FindImageSource(@"IDI_Scanbody45");
                            }
                        }
                        else
                        {
                            var brush = FindImageBrush(@"IDI_Scanbody80");
                            if (brush != null)
                            {
                                result = brush.ImageSource;
                            }
                            else
                            {
                                result = FindImageSource(@"IDI_Scanbody80");
                            }
                        }
                    }
                    else if (targetType == typeof(string))
                    {
                        if (parameter != null && parameter.Equals("AutomationID"))
                        {
                            // For a TiScanID of 5 this gives TiScan_ID5. Without the AutomationID
                            // parameter the TiScanName is returned, and a null name leaves
                            // UnsetValue.
                            result = string.Format(@"TiScan_ID{0}", tiScanInfo.TiScanID);
                        }
                        else if (tiScanInfo.TiScanName != null)
                        {
                            result = tiScanInfo.TiScanName;
                        }
                    }
                }
            }

            return result;
        }
    }
}
