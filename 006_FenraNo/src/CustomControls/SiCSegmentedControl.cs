using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a row of segments of which one is selected.
    /// </summary>
    public class SiCSegmentedControl : ListBox
    {
        static SiCSegmentedControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSegmentedControl), new FrameworkPropertyMetadata(typeof(SiCSegmentedControl)));
        }
    }
}
