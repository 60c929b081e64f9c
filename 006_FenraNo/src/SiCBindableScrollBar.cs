using System.Windows.Controls.Primitives;

namespace FenraNo
{
    /// <summary>
    /// A scroll bar of its own, to be bound to a list instead of living in a scroll viewer.
    /// </summary>
    public class SiCBindableScrollBar : ScrollBar
    {
    }
}
