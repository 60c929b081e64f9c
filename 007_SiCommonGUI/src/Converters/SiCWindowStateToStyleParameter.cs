/*
 * Holds the Maximized, Minimized and Normal styles read by SiCWindowStateToStyleConverter;
 * ProvideValue returns the instance, so XAML can build it inline as a converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
    public class SiCWindowStateToStyleParameter : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        /// <summary>
        /// Backing fields are protected, so subclasses can reach them, while the converter itself
        /// accepts only this exact type.
        /// </summary>
        protected Style maximizedStyle;
        public Style MaximizedStyle
        {
            get { return maximizedStyle; }
            set { maximizedStyle = value; }
        }

        protected Style minimizedStyle;
        public Style MinimizedStyle
        {
            get { return minimizedStyle; }
            set { minimizedStyle = value; }
        }

        protected Style normalStyle;
        public Style NormalStyle
        {
            get { return normalStyle; }
            set { normalStyle = value; }
        }

        public SiCWindowStateToStyleParameter()
        {
            maximizedStyle = null;
            minimizedStyle = null;
            normalStyle = null;
        }

        /// <summary>
        /// Argument order here is maximized, minimized, normal, the reverse of the converter's
        /// switch. Each key is looked up once in Application.Current.Resources; a missing key
        /// leaves null, and a non-Style resource throws InvalidCastException.
        /// </summary>
        public SiCWindowStateToStyleParameter(string maximizedStyle, string minimizedStyle, string normalStyle)
        {
            this.maximizedStyle = (Style)(Application.Current.Resources[maximizedStyle]);
            this.minimizedStyle = (Style)(Application.Current.Resources[minimizedStyle]);
            this.normalStyle = (Style)(Application.Current.Resources[normalStyle]);
        }

        public SiCWindowStateToStyleParameter(Style maximizedStyle, Style minimizedStyle, Style normalStyle)
        {
            this.maximizedStyle = maximizedStyle;
            this.minimizedStyle = minimizedStyle;
            this.normalStyle = normalStyle;
        }
    }
}
