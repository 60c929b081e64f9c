using System.Windows;
using System.Windows.Controls.Primitives;

namespace SiCommonGUI.Controls.Help
{
    /// <summary>
    /// Toggle button of the help bar. Identifier names the help item the button opens; its text
    /// is the item ID.
    /// </summary>
    public class SiCHelpBarButton : ToggleButton
    {
        public static readonly DependencyProperty IdentifierProperty =
            DependencyProperty.Register("Identifier", typeof(object), typeof(SiCHelpBarButton));

        public object Identifier
        {
            get { return GetValue(IdentifierProperty); }
            set { SetValue(IdentifierProperty, value); }
        }
    }
}
