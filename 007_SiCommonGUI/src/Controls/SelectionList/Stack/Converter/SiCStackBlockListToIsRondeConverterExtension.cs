using SiCommonGUI.ViewModel.Data;
using FenraNo.Collection;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Converts a collection of block info objects to a specific block object.
    /// </summary>
    public class SiCStackBlockListToIsRondeConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public SiCStackBlockListToIsRondeConverterExtension()
        { /* Not needed. */ }

        /// <summary>
        /// Provides this converter as its own value.
        /// </summary>
        /// <param name="serviceProvider">GUI service provider.</param>
        /// <returns>This converter.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Converts a collection of blocks to a specific block.
        /// </summary>
        /// <param name="value">The SiCObservableCollection of SiCBlockInfoViewModels.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An additional parameter for the convert.</param>
        /// <param name="culture">The culture  to use in the converter.</param>
        /// <returns>The converted SiCBlockInfoViewModel, if it is not possible to convert, returns unset value if the precondition is not valid.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retVal = DependencyProperty.UnsetValue;

            // Values that are not a block collection, and empty collections, give the unset value.
            if (value is SiCObservableCollection<SiCBlockInfoViewModel>)
            {
                // With several blocks the selected one decides. If several are selected the last
                // one wins; if none is selected the result stays the unset value.
                if (((SiCObservableCollection<SiCBlockInfoViewModel>)value).Count > 1)
                {
                    foreach (SiCBlockInfoViewModel block in (SiCObservableCollection<SiCBlockInfoViewModel>)value)
                    {
                        if (block.IsSelected)
                        {
                            retVal = block.IsRonde;
                        }
                    }
                }
                else if (((SiCObservableCollection<SiCBlockInfoViewModel>)value).Count == 1)
                {
                    retVal = ((SiCObservableCollection<SiCBlockInfoViewModel>)value)[0].IsRonde;
                }
            }

            return retVal;
		}

		/// <summary>
		/// Not used.
		/// </summary>
		/// <param name="value">Returns nothing.</param>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// One-way only; converting back always gives the unset value.
			object retVal = DependencyProperty.UnsetValue;
			return retVal;
		}
    }
}
