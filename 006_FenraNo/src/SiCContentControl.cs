using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// The content control that the containers of the control library build on.
    /// </summary>
    public class SiCContentControl : ContentControl
    {
    }
}
