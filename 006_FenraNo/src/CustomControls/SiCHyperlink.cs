using System.Windows.Documents;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a hyperlink in the theme's style.
    /// </summary>
    public class SiCHyperlink : Hyperlink
    {
    }
}
