/*
 * Defines a presenter bar subclass with its own default style, which resolves its content scroll
 * viewer from the template part named scrollViewer.
 */
using System.Windows;
using System.Windows.Media.Animation;
using FenraNo;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCIconPresenterBarNoScroller : SiCIconPresenterBar
    {
        static SiCIconPresenterBarNoScroller()
        {
            // Without this metadata override, WPF would keep using the style key inherited from
            // SiCIconPresenterBar.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCIconPresenterBarNoScroller),
                new FrameworkPropertyMetadata(typeof(SiCIconPresenterBarNoScroller)));
        }

        protected override bool ValidateContentScrollViewer()
        {
            ContentScrollViewer = Template.FindName("scrollViewer", this) as SiCScrollViewerBase;

            return ContentScrollViewer != null;
        }
    }
}
