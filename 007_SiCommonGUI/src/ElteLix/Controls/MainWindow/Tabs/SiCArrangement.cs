/*
 * A tab built on SiCTabBase, like the analysis tab, that gives its own style key and grid name.
 */
using System.Windows;

namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    public class SiCArrangement : SiCTabBase
    {
        static SiCArrangement()
        {
            // Without this override, the tab would keep the default style key it inherits.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCArrangement), new FrameworkPropertyMetadata(typeof(SiCArrangement)));
        }

		protected override string LocationGridName
		{
			get { return "LocationArrangement"; }
		}
    }
}
