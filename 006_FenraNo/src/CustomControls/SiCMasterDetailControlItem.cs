using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Shows an item of the master pane of a master-detail editor.
    /// </summary>
    public class SiCMasterDetailControlItem : ListBoxItem
    {
    }
}
