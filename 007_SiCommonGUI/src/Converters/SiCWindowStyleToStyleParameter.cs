/*
 * Holds one Style for each WindowStyle value (None, SingleBorderWindow, ThreeDBorderWindow,
 * ToolWindow) for SiCWindowStyleToStyleConverter. It returns itself from ProvideValue, so it can
 * be written inline in XAML.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
    public class SiCWindowStyleToStyleParameter : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        /// <summary>
        /// Each backing field is protected and reachable from subclasses, but the converter accepts
        /// only this exact type, not a subclass.
        /// </summary>
        protected Style noneStyle;
        public Style NoneStyle
        {
            get { return noneStyle; }
            set { noneStyle = value; }
        }

        protected Style singleBorderWindowStyle;
        public Style SingleBorderWindowStyle
        {
            get { return singleBorderWindowStyle; }
            set { singleBorderWindowStyle = value; }
        }

        protected Style threeDBorderWindowStyle;
        public Style ThreeDBorderWindowStyle
        {
            get { return threeDBorderWindowStyle; }
            set { threeDBorderWindowStyle = value; }
        }

        protected Style toolWindowStyle;
        public Style ToolWindowStyle
        {
            get { return toolWindowStyle; }
            set { toolWindowStyle = value; }
        }

        /// <summary>
        /// The parameterless form leaves every style null so XAML property setters can fill them;
        /// any left unset make the converter return Binding.DoNothing for that WindowStyle.
        /// </summary>
        public SiCWindowStyleToStyleParameter()
        {
            noneStyle = null;
            singleBorderWindowStyle = null;
            threeDBorderWindowStyle = null;
            toolWindowStyle = null;
        }

        /// <summary>
        /// Each key is resolved once against Application.Current.Resources during construction: a
        /// missing key yields null, and a resource of another type throws InvalidCastException.
        /// </summary>
        public SiCWindowStyleToStyleParameter(string noneStyle, string singleBorderWindowStyle, string threeDBorderWindowStyle, string toolWindowStyle)
        {
            this.noneStyle = (Style) (Application.Current.Resources[noneStyle]);
            this.singleBorderWindowStyle = (Style)(Application.Current.Resources[singleBorderWindowStyle]);
            this.threeDBorderWindowStyle = (Style)(Application.Current.Resources[threeDBorderWindowStyle]);
            this.toolWindowStyle = (Style)(Application.Current.Resources[toolWindowStyle]);
        }

        public SiCWindowStyleToStyleParameter(Style noneStyle, Style singleBorderWindowStyle, Style threeDBorderWindowStyle, Style toolWindowStyle)
        {
            this.noneStyle = noneStyle;
            this.singleBorderWindowStyle = singleBorderWindowStyle;
            this.threeDBorderWindowStyle = threeDBorderWindowStyle;
            this.toolWindowStyle = toolWindowStyle;
        }
    }
}
