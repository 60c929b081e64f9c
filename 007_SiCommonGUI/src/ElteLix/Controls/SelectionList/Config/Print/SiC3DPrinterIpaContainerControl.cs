/*
 * A behaviour-free WPF control; overriding the default style key means its whole appearance comes
 * from a theme style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.Config.Print
{
  public class SiC3DPrinterIpaContainerControl : Control
  {
    static SiC3DPrinterIpaContainerControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiC3DPrinterIpaContainerControl), new FrameworkPropertyMetadata(typeof(SiC3DPrinterIpaContainerControl)));
    }

    public SiC3DPrinterIpaContainerControl()
    {
    }
  }
}
