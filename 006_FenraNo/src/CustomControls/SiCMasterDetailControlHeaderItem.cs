using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Shows a header item of the master pane of a master-detail editor.
    /// </summary>
    public class SiCMasterDetailControlHeaderItem : ContentControl
    {
        static SiCMasterDetailControlHeaderItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMasterDetailControlHeaderItem), new FrameworkPropertyMetadata(typeof(SiCMasterDetailControlHeaderItem)));
        }
    }
}
