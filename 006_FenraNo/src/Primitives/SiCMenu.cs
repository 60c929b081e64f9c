using System.Windows.Controls;

namespace FenraNo.Primitives
{
    /// <summary>
    /// The menu that a bagel shows its items in.
    /// </summary>
    public class SiCMenu : ItemsControl
    {
    }
}
