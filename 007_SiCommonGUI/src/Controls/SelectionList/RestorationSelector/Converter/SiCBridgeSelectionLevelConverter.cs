/*
 * Looks up the selection level of one restoration element for a multi-binding: values[0] is the
 * visible item collection and values[1] the element id, and the level of the first item whose
 * RestorationElementID matches is returned.
 */
using Si.Library.Applications;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Collection;
using FenraNo.CustomControls.ToothSelector.Items;
using FenraNo.SelectionList;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter {
    public class SiCBridgeSelectionLevelConverter : MarkupExtension, IMultiValueConverter {

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // A binding that does not supply exactly two values, or whose first value is not this
            // collection type, yields the default selection level.
            if(values.Length != 2) {
                return default(SiESelectionLevel);
            }


            var b_visibleItems = values[0] as SiCObservableCollection<SiISelectionListItem>;
            
            if(b_visibleItems is null) {
                return default(SiESelectionLevel);
            }

            // A null id is compared as an empty string. The foreach casts every item to the
            // comparable view model, so an item of another type throws InvalidCastException.
            var elementID = values[1] is null ? string.Empty : values[1].ToString();
            foreach (SiCRestorationElementSelectorInfoComparableViewModel vmElement in b_visibleItems) {
                if (vmElement.RestorationElementID == elementID) {
                    return vmElement.SelectionLevel;
                }
            }
            return default(SiESelectionLevel);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
