/*
 * Gives this presenter bar its own default style key and finds its scroll viewer in the template.
 */
using System.Windows;
using System.Windows.Media.Animation;
using FenraNo;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCIconPresenterBarLowerScrollBar : SiCIconPresenterBarNoScroller
    {
        static SiCIconPresenterBarLowerScrollBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCIconPresenterBarLowerScrollBar),
                new FrameworkPropertyMetadata(typeof(SiCIconPresenterBarLowerScrollBar)));
        }

        protected override bool ValidateContentScrollViewer()
        {
            // A missing part, or one that is not a SiCScrollViewerBase, leaves ContentScrollViewer
            // null and returns false.
            ContentScrollViewer = Template.FindName("scrollViewer", this) as SiCScrollViewerBase;

            return ContentScrollViewer != null;
        }
    }
}
