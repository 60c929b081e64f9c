/*
 * Gets a bridge identifier for display from a CollectionViewSource of restoration selector items
 * by reading only the first source item. Because it is a markup extension that returns itself,
 * XAML can use it inline as a converter without a resource entry.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    public class SiCExtendedRestorationToBridgeIDConverter : MarkupExtension, IValueConverter
    {

        #region Public methods

        /// <inheritdoc/>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

        #region IValueConverter Members

        /// <inheritdoc/>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            var collection = value as CollectionViewSource;

            // A missing or empty view yields an empty string rather than null, so a bound text
            // shows nothing.
            if (collection == null || collection.View == null || collection.View.IsEmpty)
            {
                return string.Empty;
            }

            // The as cast succeeds only for an ObservableCollection<object>, so a collection typed
            // with any other element type also ends in an empty string.
            var itemsSource = collection.View.SourceCollection as ObservableCollection<object>;

            if (itemsSource == null || itemsSource.Count == 0)
            {
                return string.Empty;
            }

            //we only care about the first item, the rest are not needed because they are all relevant to restoration creation.

            var firstItem = itemsSource[0] as SiCRestorationElementSelectorInfoComparableViewModel;

            if (firstItem == null)
            {
                return string.Empty;
            }

            return firstItem.BridgeID;
        }

        /// <inheritdoc/>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter, since writing back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
