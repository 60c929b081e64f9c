using System;
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Data;
using VelleVan.Consts;
using FenraNo.Markup;
using FenraNo.StepMenu;
using WPFLocalizeExtension.Values;

namespace SiCommonGUI.Controls.StepMenu
{
	/// <summary>
	/// Provides resources for <see cref="VelleVan.Consts.SiEMenuItemFunction"/>.
	/// </summary>
	public class SiCStepMenuItemLabelConverter : MarkupExtension, IValueConverter
	{
		private readonly SiCResourceSelectorConverter textConverter;

		/// <summary>
		/// Initializes a new instance of the converter.
		/// </summary>
		public SiCStepMenuItemLabelConverter()
		{
			// Resource keys are built from this pattern with the enum value passed to Convert.
			textConverter = new SiCResourceSelectorConverter("IDS_{0}");
		}

		/// <summary>
		///     When implemented in a derived class, returns an object that is 
		///     provided as the value of the target property for this markup extension.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// Returning itself lets the converter be written inline in a binding, without a
			// resource entry.
			return this;
		}

		/// <summary>
		/// Gets the correct menu item label for the given menu item
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Check base type because type SiCStepMenuItemProxy contains specific information about step or menu item
			SiCStepMenuItemProxy<SiEMenuItemFunction> proxy = value as SiCStepMenuItemProxy<SiEMenuItemFunction>;
            if (proxy != null)
            {
                // DEFAULT in MenuItemLabel means no separate label is set, so the text falls back
                // to the item's function; any other value overrides it.
                if (proxy.MenuItemLabel == SiEMenuItemFunction.DEFAULT)
                {
                    return textConverter.Convert(proxy.MenuItemFunction, targetType, parameter, culture);
                }
                else
                {
                    return textConverter.Convert(proxy.MenuItemLabel, targetType, parameter, culture);
                }
            }
			// Values that are not a proxy, including null, produce null.
			return null;
		}

		/// <summary>
		/// Not implemented.
		/// </summary>
		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
