using System.Net;
using System.Net.Sockets;
using System.Windows.Controls;

namespace FenraNo.InputControls
{
    /// <summary>
    /// A text box for an IPv4 address.
    /// </summary>
    public class SiCIPAddressTextBox : TextBox
    {
        /// <summary>
        /// Whether the text is an IPv4 address written as four numbers.
        /// </summary>
        public bool IsIPAddressValid
        {
            get
            {
                return Text.Split('.').Length == 4
                    && IPAddress.TryParse(Text, out IPAddress address)
                    && address.AddressFamily == AddressFamily.InterNetwork;
            }
        }
    }
}
