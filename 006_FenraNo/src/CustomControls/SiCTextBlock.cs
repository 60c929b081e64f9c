using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a text block in the theme's style. A press on a hyperlink of its text is
    /// reported through Hyperlink_PreviewMouseDown, with the hyperlink as sender.
    /// </summary>
    public class SiCTextBlock : TextBlock
    {
        static SiCTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTextBlock), new FrameworkPropertyMetadata(typeof(SiCTextBlock)));
        }

        public SiCTextBlock()
        {
            PreviewMouseDown += (sender, e) =>
            {
                Hyperlink hyperlink = FindHyperlink(e.OriginalSource);
                if (hyperlink != null)
                {
                    Hyperlink_PreviewMouseDown?.Invoke(hyperlink, e);
                }
            };
        }

        public event EventHandler Hyperlink_PreviewMouseDown;

        /// <summary>
        /// The text shown, as the caller gives it.
        /// </summary>
        public string EvaluatedText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The hyperlink that holds the element a mouse event came from, or null.
        /// </summary>
        public static Hyperlink FindHyperlink(object source)
        {
            FrameworkContentElement element = source as FrameworkContentElement;
            while (element != null && !(element is Hyperlink))
            {
                element = element.Parent as FrameworkContentElement;
            }
            return element as Hyperlink;
        }
    }
}
