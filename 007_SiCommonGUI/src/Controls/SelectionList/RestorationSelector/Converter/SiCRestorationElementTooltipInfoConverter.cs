/*
 * Builds the parts of a restoration selector tooltip, and the binding's ConverterParameter chooses
 * which part. Single-value bindings get the title ("Title") or icon ("Geometry") from a collection
 * of element view models. Multi-bindings get the tooth text ("Tooth") or the visibility of the
 * separator after a group ("Separator"). Icon and tooth text are delegated to the element icon,
 * bridge icon, bridge text and odontogram converters, and each delegate is created anew per call.
 * An unknown or missing key yields UnsetValue.
 */
using Si.Library.Constants.Colors.Fonts;
using Si.Library.Font;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using SiCommonGUI.Views.Dockbars.DockbarManaging;
using SiCommonGUI.Views.Dockbars.RestorationSelectorDockbar;
using FenraNo.ContentPopup;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Controls.Misc.Interfaces;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.CustomControls.ToothSelector.Items;
using FenraNo.SelectionList;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter {

    internal class SiCRestorationElementTooltipInfoConverter : MarkupExtension, IValueConverter, IMultiValueConverter {

        /// <summary>
        /// The parameter keys are matched by exact, case-sensitive string equality.
        /// </summary>
        private readonly string keyTitle            = "Title";
        private readonly string keyGeometry         = "Geometry";
        private readonly string keySeparator        = "Separator";
        private readonly string keyTooth            = "Tooth";

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Get the desired converter
            string convertKey               = parameter is null ? null : parameter.ToString();

            // Convert for Title
            if(convertKey == keyTitle)      return ConvertTitle(value, targetType, parameter, culture);
            // Convert for Icon
            if(convertKey == keyGeometry)   return ConvertIcon(value, targetType, parameter, culture);

            // "Return default" values, if the converter-key is not found or given.
            return DependencyProperty.UnsetValue;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Get the desired converter
            string convertKey               = parameter is null ? null : parameter.ToString();

            // Convert the "bridge separator" visibilty
            if(convertKey == keySeparator)  return ConvertSeparator(values, targetType, parameter, culture);
            // Convert the "Tooth Element" 
            if(convertKey == keyTooth)      return ConvertTooth(values, targetType, parameter, culture);

            // "Return default" values, if the converter-key is not found or given.
            return DependencyProperty.UnsetValue;
        }


        #region Convert for ...

        /// <summary>
        /// Expects a non-empty collection made only of element view models and returns UnsetValue
        /// otherwise.
        /// </summary>
        private object ConvertTitle(object value, Type targetType, object parameter, CultureInfo culture) {
            IEnumerable<object> objects     = value as IEnumerable<object>;
            bool itemsNotSet                = objects is null || objects.Count() <= 0;
            bool valuesAreNotViewModel      = !itemsNotSet && objects.Any(element => (element as SiCRestorationElementSelectorInfoViewModel) is null);

            if(itemsNotSet || valuesAreNotViewModel) {
                return DependencyProperty.UnsetValue;
            }
            var infos       = objects.Cast<SiCRestorationElementSelectorInfoViewModel>();
            // True when every element is a Guide, UnknownTypeCAD or HybridDirect, and the title is
            // then the guide string alone.
            bool hasUnknownType   = !infos.Any(elem => elem.Type != EInterfaceRestorationType.Guide 
                                      && elem.Type != EInterfaceRestorationType.UnknownTypeCAD
                                      && elem.Type != EInterfaceRestorationType.HybridDirect);
            if (hasUnknownType) {
                return SiCSidePanelHelper.GetApplicationStringResource("IDS_CERECGuide", null);
            }

            // One of the two branches below always assigns type. When hasNameFromBridge is false
            // and not all elements are veneers, the bridge is unselected and there is either one
            // element or a multilayer one.
            EInterfaceRestorationType type = (EInterfaceRestorationType)(-1);
            SiCRestorationElementSelectorInfoViewModel firstElement = infos.ElementAt(0);
            bool hasOneElement = infos.Count() == 1;

            bool hasNoIndex = infos.All(elem => elem.Type == EInterfaceRestorationType.Veneer);
            bool isMultilayer = firstElement.IsMultilayer;
            // The title names the bridge when the bridge is selected or there are several
            // single-layer elements, unless all elements are veneers. Example: two single-layer
            // crowns with no bridge selected give the Undefined string, while one crown gives its
            // own type.
            bool hasNameFromBridge      = (firstElement.IsBridgeSelected || !hasOneElement && !isMultilayer) && !hasNoIndex;

            // The design mode name is looked up through the same "IDS_{0}" pattern as the type
            // below.
            var name = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", firstElement.DesignMode);

            if (hasNameFromBridge) {
                // A bridge title over multilayer elements uses the CrownBL string, and otherwise
                // the Undefined string.
                if(firstElement.IsMultilayer) {
                    type = EInterfaceRestorationType.CrownBL;
                }
                else {
                    type = EInterfaceRestorationType.Undefined;
                }
            }
            else if (hasNoIndex || hasOneElement || isMultilayer) {
                type = firstElement.Type;
            }
            string sresult = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", type);
            // The design mode is appended on a second line only for titles not taken from the
            // bridge, so one crown shows its type and then its design mode.
            if(!hasNameFromBridge && name is not null) {
                sresult = String.Format(sresult + "\n" + name);
            }
            return sresult;
        }

        /// <summary>
        /// Only the first element is checked for type and mode. A Single restoration mode goes to
        /// the per-element icon converter with all elements as an array, where the Cast throws if a
        /// later item is not a view model. Any other mode passes the raw collection to the bridge
        /// icon converter.
        /// </summary>
        private object ConvertIcon(object value, Type targetType, object parameter, CultureInfo culture) {
            IEnumerable<object> objects     = value as IEnumerable<object>;
            bool itemsNotSet                = objects is null || objects.Count() == 0;
            bool valuesAreNotViewModel      = !itemsNotSet && objects.ElementAt(0) is not SiCRestorationElementSelectorInfoViewModel;

            if (itemsNotSet || valuesAreNotViewModel) {
                return DependencyProperty.UnsetValue;
            }

            var vmElement = objects.ElementAt(0) as SiCRestorationElementSelectorInfoViewModel;

            if(vmElement.RestorationMode == SiERestorationMode.Single) {
                SiCRestorationElementInfoToIconResourceConverter converterIcon = new SiCRestorationElementInfoToIconResourceConverter();
                return converterIcon.Convert(objects.Cast<SiCRestorationElementSelectorInfoViewModel>().ToArray(), targetType, parameter, culture);
            }
            else {
                SiCBridgeItemsToIconResourceConverter converterIcon = new SiCBridgeItemsToIconResourceConverter();
                return converterIcon.Convert(value, targetType, parameter, culture);
            }
        }

        /// <summary>
        /// values[0] holds the element collection, and values[1] is passed through as the
        /// delegate's second input (the odontogram in the id-to-text converter). values[2] is the
        /// element count and must be a boxed int.
        /// </summary>
        private object ConvertTooth(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if(values[0] == DependencyProperty.UnsetValue
                || values[2] == DependencyProperty.UnsetValue
                || (int)values[2] == 0) 
            {
                return DependencyProperty.UnsetValue;
            }

            // More than one element renders a "{0}-{1}" range through the bridge text converter,
            // as the id-to-text converter does. Exactly one element, or a negative count, goes to
            // the odontogram converter with the first element's tooth number.
            if((int)values[2] > 1) {
                string bridgeFormatString = "{0}-{1}";
                SiCBridgeItemsToTextMultiConverter converterBridge = new SiCBridgeItemsToTextMultiConverter();
                object[] newValues = { values[0], values[1], values[2], bridgeFormatString };
                return converterBridge.Convert(newValues, targetType, parameter, culture);
            }
            else {
                SiCOdontogramMultiConverterExtension converter = new SiCOdontogramMultiConverterExtension();
                IEnumerable<object> restorationElementInfosViewModel = values[0] as IEnumerable<object>;
                var infoViewModel = restorationElementInfosViewModel.First() as SiCRestorationElementSelectorInfoViewModel;
                object[] newValues = { infoViewModel.ToothNumber, values[1] };
                return converter.Convert(newValues, targetType, parameter, culture);
            }
        }

        /// <summary>
        /// Shows a separator after every group except the last: with three groups, indices 0 and 1
        /// give Visible and index 2 gives Collapsed. A group missing from the view has index -1, so
        /// it is Visible unless the view has no groups.
        /// </summary>
        private object ConvertSeparator(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if (values.Length != 2) {
                return Visibility.Collapsed;
            }

            object group = values[0];
            ListCollectionView view = values[1] as ListCollectionView;

            if (view.Groups.IndexOf(group) != (view.Groups.Count - 1)) {
                return Visibility.Visible;
            }
            else {
                return Visibility.Collapsed;
            }
        }
        #endregion


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
