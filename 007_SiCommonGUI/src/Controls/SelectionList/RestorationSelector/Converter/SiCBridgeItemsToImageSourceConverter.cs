/*
 * Picks the image shown for a list of restoration selection entries. The entries are scanned in
 * order, and the first view model whose mode is Bridge, ModelGeneratorFullElementMode,
 * ModelGeneratorBlankMode or Crown decides the result. Entries of other types or modes are
 * skipped. Bridge mode, and selections of more than one entry in the model generator modes, use
 * fixed application resources. The other cases ask SiCRestorationElementsRecourceNamesHelper for
 * an image based on tooth, type, design mode, multilayer flag and layer. A null lookup result
 * falls back to a dummy icon resource.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.ViewModel.Data;
using Binding = System.Windows.Data.Binding;
using BindingMode = System.Windows.Data.BindingMode;
using IMultiValueConverter = System.Windows.Data.IMultiValueConverter;
using IValueConverter = System.Windows.Data.IValueConverter;
using MarkupExtension = System.Windows.Markup.MarkupExtension;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCBridgeItemsToImageSourceConverter : MarkupExtension, IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Returning this lets XAML use the converter inline as a markup extension without
        /// declaring it as a resource; each such use creates a new instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion Public Methods

        #region IValueConverter Membres

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Through covariance of IEnumerable<T>, a list of any reference type matches here, but
            // collections of value types and non-generic collections do not; null also fails the
            // check, and all of these yield UnsetValue so the binding uses its fallback.
            var cSelectionList = value as IEnumerable<object>;
            if (cSelectionList == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Looked up once and used as the fallback in every branch; TryFindResource returns
            // null for a missing key, so the fallback itself can be null.
            var cDummyImage = Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");
            foreach (var cViewModel in cSelectionList)
            {
                var cRestorationSelectionList = cViewModel as SiCRestorationElementSelectorInfoViewModel;
                if (cRestorationSelectionList == null)
                {
                    // Unlike the mode checks below, a skipped entry never ends the scan; the loop
                    // returns only on the first entry whose mode is one of the four handled.
                    continue;
                }

                // The bridge image depends only on the multilayer flag; the tooth numbers are not
                // parsed in this branch, so they cannot cause a null result.
                if (cRestorationSelectionList.RestorationMode == SiERestorationMode.Bridge)
                {
                    if (cRestorationSelectionList.IsMultilayer)
                    {
                        return Application.Current.TryFindResource("IDI_RestorationSelector_BridgeMultilayer") ?? cDummyImage;
                    }
                    else
                    {
                        return Application.Current.TryFindResource("IDI_RestorationSelector_Bridge") ?? cDummyImage;
                    }
                }
                else if (cRestorationSelectionList.RestorationMode == SiERestorationMode.ModelGeneratorFullElementMode)
                {
                    // Count() includes entries skipped by the type check above, so two entries
                    // give the full-jaw image and one gives the tooth-specific image; it also
                    // enumerates the list a second time.
                    if (cSelectionList.Count() > 1)
                    {
                        return Application.Current.TryFindResource("IDI_RestorationSelector_ModelGenFullJaw") ?? cDummyImage;
                    }

                    uint i_cToothNumber;
                    // The tooth number is turned into text and parsed as uint, so a value such as
                    // -3 fails and returns null rather than the dummy image.
                    if (!uint.TryParse(string.Format("{0}", cRestorationSelectionList.ToothNumber), out i_cToothNumber))
                    {
                        return null;
                    }

                    uint i_cLastBridgeToothNumber;
                    if (!uint.TryParse(string.Format("{0}", cRestorationSelectionList.LastBridgeToothNumber), out i_cLastBridgeToothNumber))
                    {
                        return null;
                    }

                    // Only a null result from the helper is replaced by the dummy icon; a failed
                    // parse above has already returned null.
                    return SiCRestorationElementsRecourceNamesHelper.GetRestorationElementResource(i_cToothNumber,
                        i_cLastBridgeToothNumber,
                        cRestorationSelectionList.Type,
                        cRestorationSelectionList.DesignMode,
                        cRestorationSelectionList.IsMultilayer,
                        cRestorationSelectionList.ElementLayer,
                        SiEImageType.BitmapImage,
                        false) ?? cDummyImage;
                }
                else if (cRestorationSelectionList.RestorationMode == SiERestorationMode.ModelGeneratorBlankMode)
                {
                    // Follows the same single-versus-multiple rule as the full-element mode, but a
                    // multi-entry selection shows the guide image.
                    if (cSelectionList.Count() > 1)
                    {
                        return Application.Current.TryFindResource("IDI_RestorationSelector_Guide") ?? cDummyImage;
                    }

                    uint i_cToothNumber;
                    if (!uint.TryParse(string.Format("{0}", cRestorationSelectionList.ToothNumber), out i_cToothNumber))
                    {
                        return null;
                    }

                    uint i_cLastBridgeToothNumber;
                    if (!uint.TryParse(string.Format("{0}", cRestorationSelectionList.LastBridgeToothNumber), out i_cLastBridgeToothNumber))
                    {
                        return null;
                    }

                    return SiCRestorationElementsRecourceNamesHelper.GetRestorationElementResource(i_cToothNumber,
                        i_cLastBridgeToothNumber,
                        cRestorationSelectionList.Type,
                        cRestorationSelectionList.DesignMode,
                        cRestorationSelectionList.IsMultilayer,
                        cRestorationSelectionList.ElementLayer,
                        SiEImageType.BitmapImage,
                        false) ?? cDummyImage;
                }
                else if (cRestorationSelectionList.RestorationMode == SiERestorationMode.Crown)
                {
                    uint i_cToothNumber;
                    if (!uint.TryParse(string.Format("{0}", cRestorationSelectionList.ToothNumber), out i_cToothNumber))
                    {
                        return null;
                    }

                    uint i_cLastBridgeToothNumber;
                    if (!uint.TryParse(string.Format("{0}", cRestorationSelectionList.LastBridgeToothNumber), out i_cLastBridgeToothNumber))
                    {
                        return null;
                    }

                    // For multilayer crowns the Frame layer is always requested, whatever the
                    // entry's ElementLayer; single-layer crowns use the entry's own layer.
                    if (cRestorationSelectionList.IsMultilayer)
                    {
                        return SiCRestorationElementsRecourceNamesHelper.GetRestorationElementResource(i_cToothNumber,
                            i_cLastBridgeToothNumber,
                            cRestorationSelectionList.Type,
                            cRestorationSelectionList.DesignMode,
                            cRestorationSelectionList.IsMultilayer,
                            SiERestorationElementLayer.Frame,
                            SiEImageType.BitmapImage,
                            false) ?? cDummyImage;
                    }

                    return SiCRestorationElementsRecourceNamesHelper.GetRestorationElementResource(i_cToothNumber,
                        i_cLastBridgeToothNumber,
                        cRestorationSelectionList.Type,
                        cRestorationSelectionList.DesignMode,
                        cRestorationSelectionList.IsMultilayer,
                        cRestorationSelectionList.ElementLayer,
                        SiEImageType.BitmapImage,
                        false) ?? cDummyImage;
                }
            }

            // Reached when no entry decided the result, for example an empty list or only
            // unhandled modes: the bridge image, else the dummy, else UnsetValue when both
            // resources are missing.
            return (Application.Current.TryFindResource("IDI_RestorationSelector_Bridge")
                    ?? cDummyImage) ?? DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// The binding is one-way; any attempt to write back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Membres
    }
}
