using System.Windows;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    /// <summary>
    /// Data context of a side panel group button: the group it selects, and its image and text,
    /// usually set as resource references so they follow the theme and the language.
    /// </summary>
    public class SiCButtonImageTextPair : FrameworkElement
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(object), typeof(SiCButtonImageTextPair));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(object), typeof(SiCButtonImageTextPair));

        public SiCButtonImageTextPair()
        {
        }

        /// <summary>
        /// Image and text are the keys of the resources the button shows.
        /// </summary>
        public SiCButtonImageTextPair(SiEGroupButton buttonType, string imageResourceKey, string textResourceKey)
        {
            ButtonType = buttonType;
            SetResourceReference(ImageProperty, imageResourceKey);
            SetResourceReference(TextProperty, textResourceKey);
        }

        public SiEGroupButton ButtonType { get; set; }

        public object Image
        {
            get { return GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public object Text
        {
            get { return GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The group name; the button's automation id.
        /// </summary>
        public override string ToString()
        {
            return ButtonType.ToString();
        }
    }
}
