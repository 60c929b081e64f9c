using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Shows a master-detail editor: its template shows the master and the detail pane of the
    /// editor it is created for, which is its data context.
    /// </summary>
    public class SiCMasterDetailEditor : Control
    {
        static SiCMasterDetailEditor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMasterDetailEditor), new FrameworkPropertyMetadata(typeof(SiCMasterDetailEditor)));
        }

        public SiCMasterDetailEditor(SiIMasterDetailEditor editor)
        {
            DataContext = editor;
        }
    }
}
