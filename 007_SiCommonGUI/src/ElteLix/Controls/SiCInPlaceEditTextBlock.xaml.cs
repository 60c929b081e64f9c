using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// A control like a TextBlock but with a TextBox for editing
    /// </summary>
    public partial class SiCInPlaceEditTextBlock : UserControl
    {
        /// <summary>
        /// Bindings to Text update their source on every change by default, and the value cannot be
        /// animated.
        /// </summary>
        protected static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SiCInPlaceEditTextBlock),
                new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange, OnTextOrFormatChanged, null, true, UpdateSourceTrigger.PropertyChanged));

        protected static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.Register("FormattedText", typeof(string), typeof(SiCInPlaceEditTextBlock),
                new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange, null, null, true, UpdateSourceTrigger.PropertyChanged));

        protected static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(SiCInPlaceEditTextBlock),
                new PropertyMetadata(true));

        protected static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(SiCInPlaceEditTextBlock),
                new PropertyMetadata(false));

        protected static readonly DependencyProperty TextFormatProperty =
            DependencyProperty.Register("TextFormat", typeof(string), typeof(SiCInPlaceEditTextBlock),
                new PropertyMetadata("{0}", OnTextOrFormatChanged));

        private static void OnTextOrFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SiCInPlaceEditTextBlock control = (SiCInPlaceEditTextBlock)d;
            if (control.TextFormat != null)
            {
                control.FormattedText = string.Format(control.TextFormat, control.Text);
            }
        }

        /// <summary>
        /// The text before entering the edit mode, restored when editing is cancelled
        /// </summary>
        protected string oldText = "";

        /// <summary>
        /// The public constructor
        /// </summary>
        public SiCInPlaceEditTextBlock()
        {
            this.InitializeComponent();

            // it is necessary to override the focus handling of the contol
            // the contained TextBlock fetches an undesirable dotted focus rectangle
            Focusable = true;
            FocusVisualStyle = null;
        }

        /// <summary>
        /// Returns or sets the text; setting it also updates the formatted text
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                SetValue(TextProperty, value);
                // With TextFormat "{0} mm" and Text "12" the display is "12 mm"; a format that
                // asks for more than one argument, such as "{1}", makes string.Format throw.
                FormattedText = string.Format(TextFormat, value);
            }
        }

        /// <summary>
        /// Returns or sets the format used for displaying the text; an empty format means "{0}"
        /// </summary>
        public string TextFormat
        {
            get { return (string)GetValue(TextFormatProperty); }
            set
            {
                // Only the exact empty string becomes "{0}"; null is stored as given.
                if (value == "")
                {
                    value = "{0}";
                }
                SetValue(TextFormatProperty, value);
            }
        }

        /// <summary>
        /// The text as it is displayed
        /// </summary>
        protected string FormattedText
        {
            get { return (string)GetValue(FormattedTextProperty); }
            set { SetValue(FormattedTextProperty, value); }
        }

        /// <summary>
        /// Returns or sets whether the text may be edited
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set
            {
                SetValue(IsEditableProperty, value);
                if (value)
                {
                    Cursor = Cursors.IBeam;
                    return;
                }
                Cursor = null;
            }
        }

        /// <summary>
        /// Returns or sets whether the control is currently in edit mode
        /// </summary>
        public bool IsInEditMode
        {
            // The getter reports false whenever IsEditable is false, whatever value is stored.
            get { return IsEditable && (bool)GetValue(IsInEditModeProperty); }
            set
            {
                // Writes are ignored while the control is not editable.
                if (IsEditable)
                {
                    if (value)
                    {
                        // The text is saved only when entering edit mode, so Escape restores the
                        // state from before this edit.
                        oldText = Text;
                    }
                    SetValue(IsInEditModeProperty, value);
                }
            }
        }

        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // The edit TextBox is created by the template switch, so focus and selection are set
            // once it loads; typing then replaces the whole text.
            textBox.Focus();
            textBox.SelectAll();
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box commits: the edited Text is kept.
            IsInEditMode = false;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                IsInEditMode = false;
                // Marking the key handled stops it from bubbling to parent elements.
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Escape)
            {
                IsInEditMode = false;
                // Restoring through the Text setter also recomputes FormattedText.
                Text = oldText;
                e.Handled = true;
            }
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (IsEditable && !IsInEditMode)
            {
                IsInEditMode = true;
            }
        }
    }
}
