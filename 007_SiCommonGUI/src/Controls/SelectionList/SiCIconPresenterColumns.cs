using System.Windows;
using System.Windows.Controls;
using FenraNo;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Icon presenter that lays out its items in columns: top to bottom, then the next column.
    /// </summary>
    public class SiCIconPresenterColumns : SiCIconPresenter
    {
        public SiCIconPresenterColumns()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(WrapPanel));
            panel.SetValue(WrapPanel.OrientationProperty, Orientation.Vertical);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }
}
