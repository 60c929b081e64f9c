/*
 * Markup-extension value converter that turns a step menu item proxy into its display text. It
 * uses MenuItemLabel, falling back to MenuItemFunction when the label is SIC_MENUFUNCTION_UNKNOWN,
 * and passes the chosen enum value through a resource selector with the IDS_{0} pattern. Any value
 * that is not a proxy gives null, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using VelleVan.Consts;
using FenraNo.Markup;
using FenraNo.StepMenu;

// ReSharper disable once CheckNamespace

namespace SiCommonGUI.Controls.StepMenu
{
    public class SiCStepMenuItemLabelConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        private readonly SiCResourceSelectorConverter textConverter;

        public SiCStepMenuItemLabelConverter()
        {
            this.textConverter = new SiCResourceSelectorConverter("IDS_{0}");
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension without
        /// declaring a separate resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as SiCStepMenuItemProxy<SiEMenuItemFunction>;

            if (item != null)
            {
                if (item.MenuItemLabel == SiEMenuItemFunction.SIC_MENUFUNCTION_UNKNOWN)
                {
                    return this.textConverter.Convert(item.MenuItemFunction, targetType, parameter, culture);
                }
                else
                {
                    return this.textConverter.Convert(item.MenuItemLabel, targetType, parameter, culture);
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
