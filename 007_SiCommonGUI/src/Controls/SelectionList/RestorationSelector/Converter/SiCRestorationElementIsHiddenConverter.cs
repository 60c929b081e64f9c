/*
 * Tells whether a restoration element or bridge appears in the hidden dockbar view. It takes an id
 * from the bound item, either an element view model's BridgeID or a group's Name. It then scans
 * every item of every group in the controller's FluentHiddenDockbarRestorationSelectorView for
 * that id and returns a boxed bool.
 */
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter {
    public class SiCRestorationElementIsHiddenConverter : MarkupExtension, IMultiValueConverter {

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Extract information of restoration element/bridge
            string elementID_bridgeID = null;
            // Any other bound value leaves the id null.
            if (values[0] is Model.SiCRestorationElementSelectorInfoComparableViewModel) {
                elementID_bridgeID = (values[0] as Model.SiCRestorationElementSelectorInfoComparableViewModel).BridgeID;
            } else if (values[0] is CollectionViewGroup) {
                elementID_bridgeID = (values[0] as CollectionViewGroup)?.Name?.ToString();
            }

            // Extract Information from hiddenView
            foreach (CollectionViewGroup group in SiCRestorationSelectorController.Instance.FluentHiddenDockbarRestorationSelectorView.Groups) {
                // The match check runs once per item, so a group with no items never matches, even
                // when its name equals the id.
                for (int k = 0; k < group.ItemCount; k++) {
                    Model.SiCRestorationElementSelectorInfoComparableViewModel vmInfo = (group.Items[k] as Model.SiCRestorationElementSelectorInfoComparableViewModel);

                    // Compare with stored id
                    bool areEqual = (group != null && group.Name != null && group.Name.Equals(elementID_bridgeID))
                        || vmInfo != null && vmInfo.BridgeID != null && vmInfo.BridgeID.Equals(elementID_bridgeID);

                    // A hit is either the group's own name or the item's BridgeID equal to the id,
                    // and the first hit ends the search.
                    if (areEqual) {
                        return true;
                    }
                    
                }
            }
            
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
