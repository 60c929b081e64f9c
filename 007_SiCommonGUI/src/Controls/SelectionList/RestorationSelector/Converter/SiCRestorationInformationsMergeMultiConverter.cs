/*
 * Concatenates several bound collections of restoration information items into one new observable
 * collection. Values that are null, or that are not IEnumerable<SiCRestorationInformationBase>,
 * are ignored. The order of the bindings and of the items inside each one is kept, and duplicates
 * are not removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using IMultiValueConverter = System.Windows.Data.IMultiValueConverter;
using MarkupExtension = System.Windows.Markup.MarkupExtension;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    internal class SiCRestorationInformationsMergeMultiConverter : MarkupExtension, IMultiValueConverter
    {
        #region IMultiValueConverter Membres

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            List<SiCRestorationInformationBase> i_cRestorationInformations = new List<SiCRestorationInformationBase>();
            foreach (var cValue in values)
            {
                if (cValue == null)
                {
                    continue;
                }

                // Because IEnumerable<T> is covariant, a list typed to a class derived from
                // SiCRestorationInformationBase also matches and is merged.
                if (cValue is IEnumerable<SiCRestorationInformationBase>)
                {
                    i_cRestorationInformations.AddRange((IEnumerable<SiCRestorationInformationBase>)cValue);
                }
            }

            // Each call returns a fresh collection, so changes to the source collections after
            // conversion are not reflected. Empty or fully ignored input gives an empty collection
            // rather than UnsetValue.
            return new ObservableCollection<SiCRestorationInformationBase>(i_cRestorationInformations.ToArray());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IMultiValueConverter Membres

        #region Public Methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion Public Methods
    }
}
