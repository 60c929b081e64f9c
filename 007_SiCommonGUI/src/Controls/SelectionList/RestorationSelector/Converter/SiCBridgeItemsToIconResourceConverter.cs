/*
 * Turns a bound collection of restoration selector entries into an icon resource: a bitmap by
 * default, or a geometry-based flat icon when the converter parameter is "Geometry". Convert walks
 * the items in order and returns as soon as it reaches a view-model entry whose restoration mode
 * it handles. It builds a resource key from the prefix plus the mode, jaw, multilayer flag and
 * tooth numbers. Keys are resolved through application resources or the resource names helper,
 * with a dummy icon as the fallback. Because it is a MarkupExtension, it can be written inline in
 * XAML, and it converts one way only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCBridgeItemsToIconResourceConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Returning the instance itself lets XAML use the extension directly as the converter,
        /// without declaring it as a resource first.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Enables controlling whether the icon is using the FlatIcon or not. Defaut is always BitmapImage
            // If the value for the parameter is "Geometry" then the FlatIcon (aka. Geometry based icon) is created.
            var content = value as IEnumerable<object>;
            // A null value, or one that is not an enumerable of reference-type items, yields
            // UnsetValue, so the binding falls back to its FallbackValue.
            if (content == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The prefix, the dummy key and the image type change together. The image type is
            // passed to the helper so it picks a name that matches the prefix.
            var prefix = "IDI_";
            var defaultResource = prefix + "ImageSourceDummyIcon45";
            var imageType = SiEImageType.BitmapImage;
            if (parameter?.ToString() == "Geometry")
            {
                prefix = "FLAT_";
                defaultResource = prefix + "RestorationSelector_Dummy";
                imageType = SiEImageType.FlatIcon;
            }

            // The fallback is looked up once and reused by every branch. It is null when the dummy
            // key is not found, in which case branches whose own lookup also fails return null.
            var defaultFlatResource = Application.Current.TryFindResource(defaultResource);

            string result;
            // Items with other modes, or of other types, are passed over. The first handled item
            // decides the icon for the whole collection.
            foreach (var o in content)
            {
                if (!(o is SiCRestorationElementSelectorInfoViewModel type))
                {
                    continue;
                }

                if (type.RestorationMode == SiERestorationMode.Bridge)
                {
                    if (type.BridgeID.Contains("Denture"))
                    {
                        // Skipping the parent lets the next entry, which carries a real tooth
                        // number, decide the jaw.
                        if (type.LastBridgeToothNumber <= 0) // this is the parent node
                        {
                            continue;
                        }

                        var jawName = string.Empty;
                        // The cast to uint is valid here because the number is already known to be
                        // positive. Any jaw type other than Upper selects the LowerJaw icon.
                        if (SiCOdontogramManager.GetJawType((uint) type.LastBridgeToothNumber) ==
                            SiCOdontogramManager.SiEJawType.Upper)
                        {
                            jawName = "UpperJaw";
                        }
                        else
                        {
                            jawName = "LowerJaw";
                        }

                        return Application.Current.TryFindResource(prefix + "RestorationSelector_Denture_Prothesis_" +
                                                                   jawName) ?? defaultFlatResource;
                    }

                    if (type.IsMultilayer)
                    {
                        return Application.Current.TryFindResource(prefix + "RestorationSelector_BridgeMultilayer") ??
                               defaultFlatResource;
                    }

                    return Application.Current.TryFindResource(prefix + "RestorationSelector_Bridge") ??
                           defaultFlatResource;
                }

                if (type.RestorationMode == SiERestorationMode.SurgicalTemplateForDentalModel)
                {
                    // Count() enumerates the collection a second time. More than one entry selects
                    // the full-jaw model icon, while a single entry gets a tooth-specific icon.
                    if (content.Count() > 1)
                    {
                        return Application.Current.TryFindResource(prefix +
                                                                   "RestorationSelector_ModelGenFullJaw") ??
                               defaultFlatResource;
                    }

                    // The tooth numbers are round-tripped through a string to obtain unsigned
                    // values. If either one does not parse, for example a negative number, the
                    // result is null rather than the fallback icon.
                    if (!uint.TryParse(string.Format("{0}", type.ToothNumber), out var toothNumber))
                    {
                        return null;
                    }

                    if (!uint.TryParse(string.Format("{0}", type.LastBridgeToothNumber), out var lastBridgeToothNumber))
                    {
                        return null;
                    }

                    result = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource
                        (toothNumber,
                         lastBridgeToothNumber,
                         type.Type,
                         type.DesignMode,
                         type.IsMultilayer,
                         type.ElementLayer,
                         imageType);

                    return SiCRestorationElementsResourceNamesHelper.LoadResource(prefix + result) ??
                           defaultFlatResource;
                }

                if (type.RestorationMode == SiERestorationMode.SurgicalTemplateForSurgicalGuide)
                {
                    if (content.Count() > 1)
                    {
                        return Application.Current.TryFindResource(prefix + "RestorationSelector_Guide") ??
                               defaultFlatResource;
                    }

                    return Application.Current.TryFindResource(prefix + "RestorationSelector_GuideSingle") ??
                           defaultFlatResource;
                }

                if (type.RestorationMode == SiERestorationMode.Tooth)
                {
                    if (!uint.TryParse(string.Format("{0}", type.ToothNumber), out var toothNumber))
                    {
                        return null;
                    }

                    if (!uint.TryParse(string.Format("{0}", type.LastBridgeToothNumber), out var lastBridgeToothNumber))
                    {
                        return null;
                    }

                    // For multilayer teeth the layer is forced to None, so the icon does not
                    // change with the element layer. Other teeth pass their actual layer.
                    if (type.IsMultilayer)
                    {
                        result = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource
                            (toothNumber,
                             lastBridgeToothNumber,
                             type.Type,
                             type.DesignMode,
                             type.IsMultilayer,
                             SiERestorationElementLayer.None,
                             imageType);
                    }
                    else
                    {
                        result = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource
                            (toothNumber,
                             lastBridgeToothNumber,
                             type.Type,
                             type.DesignMode,
                             type.IsMultilayer,
                             type.ElementLayer,
                             imageType);
                    }

                    return SiCRestorationElementsResourceNamesHelper.LoadResource(prefix + result) ??
                           defaultFlatResource;
                }
            }

            // Reached when no item had a handled mode, including an empty collection. It falls
            // back to the bridge icon, then the dummy, then UnsetValue.
            return Application.Current.TryFindResource(prefix + "RestorationSelector_Bridge") ??
                   defaultFlatResource ??
                   DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Icons cannot be turned back into selector entries, so only one-way bindings are
            // supported.
            throw new NotSupportedException();
        }
    }
}
