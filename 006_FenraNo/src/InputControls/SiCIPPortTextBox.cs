using System.Windows.Controls;

namespace FenraNo.InputControls
{
    /// <summary>
    /// A text box for an IP port.
    /// </summary>
    public class SiCIPPortTextBox : TextBox
    {
        /// <summary>
        /// Whether the text is a port number from 1 to 65535.
        /// </summary>
        public bool IsIPPortValid
        {
            get { return int.TryParse(Text, out int port) && port > 0 && port <= ushort.MaxValue; }
        }
    }
}
