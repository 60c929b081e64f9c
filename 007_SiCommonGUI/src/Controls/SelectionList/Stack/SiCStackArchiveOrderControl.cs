/*
 * A lookless WPF control whose static constructor points its default style key at its own type, so
 * its theme style defines its appearance.
 */
using System.Windows;
using System.Windows.Controls;
using FenraNo;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStackArchiveOrderControl : Control
    {
        static SiCStackArchiveOrderControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackArchiveOrderControl), new FrameworkPropertyMetadata(typeof(SiCStackArchiveOrderControl)));
        }
    }
}
