using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// The scroll viewer that the lists of the control library scroll their items in.
    /// </summary>
    public class SiCScrollViewerBase : ScrollViewer
    {
    }
}
