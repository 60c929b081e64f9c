namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a window that is shown as a dialog.
    /// </summary>
    public class SiCModalWindow : SiCWindow
    {
    }
}
