using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.InputControls
{
    /// <summary>
    /// A text box that takes only what a decimal number is typed with: digits, a sign and the
    /// decimal separators '.' and ','.
    /// </summary>
    public class SiCFloatOnlyTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !e.Text.All(c => char.IsDigit(c) || c == '.' || c == ',' || c == '-');
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Whether the text has a decimal separator at <paramref name="index"/>.
        /// </summary>
        public bool HasDecimalSeparatorOnIndex(int index)
        {
            return index >= 0 && index < Text.Length && (Text[index] == '.' || Text[index] == ',');
        }
    }
}
