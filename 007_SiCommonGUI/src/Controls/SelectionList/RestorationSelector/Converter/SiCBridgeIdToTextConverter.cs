/*
 * Turns a bridge group id into tooth-range text: it finds the group with that name among the
 * restoration selector's visible item groups. It then hands the group's items, the current
 * odontogram, the item count and a "{0}-{1}" format to the bridge text multi-converter, and
 * returns "?" when nothing matches.
 */
using VelleVan.Consts;
using FenraNo.Controls.Misc.Interfaces;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter {
    [ValueConversion(typeof(string), typeof(string))]
    internal class SiCBridgeIdToTextConverter : MarkupExtension, IValueConverter {

        private const string        bridgeFormatString              = "{0}-{1}";

        /// <summary>
        /// One inner converter is created per instance and reused on every Convert call.
        /// </summary>
        SiCBridgeItemsToTextMultiConverter  innerConverter          = new SiCBridgeItemsToTextMultiConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(value is string id) {
                foreach (CollectionViewGroup group in Controller.SiCRestorationSelectorController.Instance.RestorationElementsModel.VisibleItems.Groups) {
                    if(group.Name is string name && name == id) {
                        object[] newValues = { group.Items, Managers.SiCOdontogramManager.Instance.Odontogram, group.Items.Count, bridgeFormatString };
                        return innerConverter.Convert(newValues, null, null, culture);
                    }
                }
            }
            // Reached when the value is not a string or when no visible group has that name.
            return "?";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
