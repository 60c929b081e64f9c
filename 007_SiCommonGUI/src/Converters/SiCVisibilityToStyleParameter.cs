/*
 * Holds the three Styles that SiCVisibilityToStyleConverter picks between; it can be written
 * inline in XAML because ProvideValue returns the instance itself.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
    public class SiCVisibilityToStyleParameter : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        /// <summary>
        /// Fields are protected and reachable from subclasses, although the converter accepts only
        /// this exact type.
        /// </summary>
        protected Style collapsedStyle;
        public Style CollapsedStyle
        {
            get { return collapsedStyle; }
            set { collapsedStyle = value; }
        }

        protected Style hiddenStyle;
        public Style HiddenStyle
        {
            get { return hiddenStyle; }
            set { hiddenStyle = value; }
        }

        protected Style visibleStyle;
        public Style VisibleStyle
        {
            get { return visibleStyle; }
            set { visibleStyle = value; }
        }

        public SiCVisibilityToStyleParameter()
        {
            collapsedStyle = null;
            hiddenStyle = null;
            visibleStyle = null;
        }

        /// <summary>
        /// Keys are resolved once, at construction, against Application.Current.Resources. A
        /// missing key leaves that style null, a resource that isn't a Style throws
        /// InvalidCastException, and later changes to the dictionary are not picked up.
        /// </summary>
        public SiCVisibilityToStyleParameter(string collapsedStyle, string hiddenStyle, string visibleStyle)
        {
            this.collapsedStyle = (Style)(Application.Current.Resources[collapsedStyle]);
            this.hiddenStyle = (Style)(Application.Current.Resources[hiddenStyle]);
            this.visibleStyle = (Style)(Application.Current.Resources[visibleStyle]);
        }

        public SiCVisibilityToStyleParameter(Style collapsedStyle, Style hiddenStyle, Style visibleStyle)
        {
            this.collapsedStyle = collapsedStyle;
            this.hiddenStyle = hiddenStyle;
            this.visibleStyle = visibleStyle;
        }
    }
}
