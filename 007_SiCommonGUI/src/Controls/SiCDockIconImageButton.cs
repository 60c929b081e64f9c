/*
 * A Button with two string dependency properties, IconLabelFrontText and IconLabelBackText, that
 * templates and bindings can target. The CLR wrappers only forward to GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls
{
    public class SiCDockIconImageButton : Button
    {
        public string IconLabelFrontText
        {
            get { return GetValue(IconLabelFrontTextProperty) as string; }
            set { SetValue(IconLabelFrontTextProperty, value); }
        }

        public string IconLabelBackText
        {
            get { return GetValue(IconLabelBackTextProperty) as string; }
            set { SetValue(IconLabelBackTextProperty, value); }
        }

        /// <summary>
        /// No metadata is given, so both properties default to null.
        /// </summary>
        public static readonly DependencyProperty IconLabelFrontTextProperty =
            DependencyProperty.Register("IconLabelFrontText", typeof(string), typeof(SiCDockIconImageButton), null);

        public static readonly DependencyProperty IconLabelBackTextProperty =
            DependencyProperty.Register("IconLabelBackText", typeof(string), typeof(SiCDockIconImageButton), null);
    }
}
