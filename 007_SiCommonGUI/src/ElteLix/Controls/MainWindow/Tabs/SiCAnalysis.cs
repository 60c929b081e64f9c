/*
 * A tab built on SiCTabBase that supplies its own default style key and its own location grid
 * name.
 */
using System.Windows;

namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    public class SiCAnalysis : SiCTabBase
    {
        static SiCAnalysis()
        {
            // Makes WPF look up the default style keyed to SiCAnalysis.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAnalysis), new FrameworkPropertyMetadata(typeof(SiCAnalysis)));
        }

		protected override string LocationGridName
		{
			get { return "LocationAnalysis"; }
		}
	}
}
