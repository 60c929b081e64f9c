/*
 * Header item shown as a text box. It exposes its text, a watermark, a search flag, a watermark
 * visibility flag and a keyboard focus state as bindable dependency properties. Through their
 * metadata, strings default to empty and flags to false, so a fresh item reads as an empty,
 * unfocused, non-search box.
 */
using System.ComponentModel;
using System.Windows;
using FenraNo.CustomControls;

namespace SiCommonGUI.ViewModel
{
    public class SiCMasterDetailControlHeaderItemTextBoxViewModel : 
        SiCMasterDetailControlHeaderItemViewModel,
        SiIMasterDetailControlHeaderItemTextBox
    {
        /// <summary>
        /// Because the default is empty and not null, the Text and Watermark getters return a
        /// string before any value is set.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SiCMasterDetailControlHeaderItemTextBoxViewModel), new FrameworkPropertyMetadata(string.Empty));
        [Browsable(false)]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(SiCMasterDetailControlHeaderItemTextBoxViewModel), new FrameworkPropertyMetadata(string.Empty));
        [Browsable(false)]
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public static readonly DependencyProperty IsSearchProperty =
            DependencyProperty.Register("IsSearch", typeof(bool), typeof(SiCMasterDetailControlHeaderItemTextBoxViewModel), new FrameworkPropertyMetadata(false));
        [Browsable(false)]
        public bool IsSearch
        {
            get { return (bool)GetValue(IsSearchProperty); }
            set { SetValue(IsSearchProperty, value); }
        }

        /// <summary>
        /// ShowWatermark is stored separately from Watermark, and nothing here derives it from Text
        /// being empty.
        /// </summary>
        public static readonly DependencyProperty ShowWatermarkProperty =
            DependencyProperty.Register("ShowWatermark", typeof(bool), typeof(SiCMasterDetailControlHeaderItemTextBoxViewModel), new FrameworkPropertyMetadata(false));
        [Browsable(false)]
        public bool ShowWatermark
        {
            get { return (bool)GetValue(ShowWatermarkProperty); }
            set { SetValue(ShowWatermarkProperty, value); }
        }

        /// <summary>
        /// This is registered on this class as an ordinary settable property, so it holds whatever
        /// a binding or caller writes and does not track focus by itself.
        /// </summary>
        public static readonly DependencyProperty IsKeyboardFocusedProperty =
            DependencyProperty.Register("IsKeyboardFocused", typeof(bool), typeof(SiCMasterDetailControlHeaderItemTextBoxViewModel), new FrameworkPropertyMetadata(false));
        [Browsable(false)]
        public bool IsKeyboardFocused
        {
            get { return (bool)GetValue(IsKeyboardFocusedProperty); }
            set { SetValue(IsKeyboardFocusedProperty, value); }
        }
    }
}
