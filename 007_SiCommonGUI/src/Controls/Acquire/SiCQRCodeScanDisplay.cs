/*
 * A lookless WPF control; its static constructor makes WPF use a theme style keyed to this type as
 * its template.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Acquire
{
    public class SiCQRCodeScanDisplay : Control
    {
        static SiCQRCodeScanDisplay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCQRCodeScanDisplay),
                new FrameworkPropertyMetadata(typeof(SiCQRCodeScanDisplay)));
        }
    }
}
