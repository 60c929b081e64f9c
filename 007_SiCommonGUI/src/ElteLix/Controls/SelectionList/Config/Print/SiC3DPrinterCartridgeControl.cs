/*
 * A WPF control with no behaviour of its own; its static constructor makes WPF apply a theme style
 * keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.Config.Print
{
  public class SiC3DPrinterCartridgeControl : Control
  {
    static SiC3DPrinterCartridgeControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiC3DPrinterCartridgeControl), new FrameworkPropertyMetadata(typeof(SiC3DPrinterCartridgeControl)));
    }

    public SiC3DPrinterCartridgeControl()
    {
    }
  }
}
