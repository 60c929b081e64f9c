using System.Windows;
using System.Windows.Documents;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a hyperlink in the theme's style; its Target names where a click leads.
    /// </summary>
    public class SiCHyperlink : Hyperlink
    {
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(nameof(Target), typeof(string), typeof(SiCHyperlink), new FrameworkPropertyMetadata(null));

        public string Target
        {
            get { return (string)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }
    }
}
