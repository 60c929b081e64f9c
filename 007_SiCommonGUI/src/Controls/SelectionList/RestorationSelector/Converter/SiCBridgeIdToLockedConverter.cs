/*
 * Binding converter that maps a bridge id string to NotificationStates.Locked when the restoration
 * selector's item list holds a locked container element of that bridge. In every other case it
 * returns DependencyProperty.UnsetValue, so the binding uses its fallback or the target's default.
 * Because ProvideValue returns the instance, it can be used inline in XAML as a markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using SiCommonGUI.Helpers;
using FenraNo.Collection;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCBridgeIdToLockedConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a string, including null, yields UnsetValue.
            var bridgeId = value as string;
            if (bridgeId == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var selectionListSiCObservableCollection = SiCRestorationSelectorController.Instance.RestorationElementsModel.Items;
            if (selectionListSiCObservableCollection != null)
            {
                foreach (var selectionListItem in selectionListSiCObservableCollection)
                {
                    var selectionListItemModel = selectionListItem as SiCSelectionListItemAutoModel;
                    if (selectionListItemModel != null)
                    {
                        // GetProperty results are cast directly, so a missing or differently typed
                        // "ToothNumber", "Type", "BridgeID" or "IsLocked" throws. The flag is true
                        // when the helper counts the item as a container element.
                        var index = SiCRestorationElementHelper.IsContainerElement((int)selectionListItemModel.GetProperty("ToothNumber"),
                            (EInterfaceRestorationType)selectionListItemModel.GetProperty("Type"));
                        // The comparison ignores case, so "B1" matches "b1". An unlocked match
                        // does not stop the loop, and the first locked match returns.
                        if (index && string.Compare(bridgeId, (string)selectionListItemModel.GetProperty("BridgeID"), true) == 0)
                        {
                            if ((bool)selectionListItemModel.GetProperty("IsLocked"))
                            {
                                return NotificationStates.Locked;
                            }
                        }
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter; converting back always throws.
            throw new NotSupportedException();
        }
    }
}
