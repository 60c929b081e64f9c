using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace SiCommonGUI.Views.SidePanel.DataTemplates.Items
{
    /// <summary>
    /// SiRLegendBarView
    /// </summary>
    public partial class SiRLegendBarView : System.Windows.ResourceDictionary
    {
    }
}
