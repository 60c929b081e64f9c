using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenraNo.Touch;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a combo box in the theme's style, with a watermark text.
    /// </summary>
    public class SiCComboBox : ComboBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(SiCComboBox), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(SiCComboBox), new FrameworkPropertyMetadata(0));

        static SiCComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCComboBox), new FrameworkPropertyMetadata(typeof(SiCComboBox)));
        }

        /// <summary>
        /// Text shown while nothing is selected.
        /// </summary>
        [Browsable(true), Category(SiConstants.EvvovikCategoryName), Description("Text, der angezeigt wird, solange nichts ausgewählt ist.")]
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// The text box of an editable combo box; null while the template has none.
        /// </summary>
        private TextBox EditableTextBox => GetTemplateChild("PART_EditableTextBox") as TextBox;

        /// <summary>
        /// Start of the selected text in the editable text; 0 without one.
        /// </summary>
        public int SelectionStart
        {
            get { return EditableTextBox?.SelectionStart ?? 0; }
            set { if (EditableTextBox != null) EditableTextBox.SelectionStart = value; }
        }

        /// <summary>
        /// Length of the selected text in the editable text; 0 without one.
        /// </summary>
        public int SelectionLength
        {
            get { return EditableTextBox?.SelectionLength ?? 0; }
            set { if (EditableTextBox != null) EditableTextBox.SelectionLength = value; }
        }

        /// <summary>
        /// Most characters the editable text takes, for the template's text box; 0 for no limit.
        /// </summary>
        [Browsable(true), Category(SiConstants.EvvovikCategoryName), Description("Maximale Anzahl Zeichen des editierbaren Textes.")]
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// The touch device of the last touch on the box or its drop-down; null until touched.
        /// </summary>
        public SiCMessageTouchDevice MessageTouchDevice { get; private set; }

        protected override void OnPreviewTouchDown(TouchEventArgs e)
        {
            base.OnPreviewTouchDown(e);
            MessageTouchDevice = e.TouchDevice as SiCMessageTouchDevice;
        }
    }
}
