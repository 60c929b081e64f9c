using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using FenraNo.CustomControls;

namespace FenraNo.Behaviors
{
    /// <summary>
    /// Gives the element a tool tip that shows Content; a press on a hyperlink in it is reported
    /// through Hyperlink_PreviewMouseDown, with the hyperlink as sender.
    /// </summary>
    public class SiCInteractiveToolTipBehavior : Behavior<FrameworkElement>
    {
        public event EventHandler Hyperlink_PreviewMouseDown;

        public object Content { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            ToolTip toolTip = new ToolTip { Content = Content };
            toolTip.PreviewMouseDown += (sender, e) =>
            {
                Hyperlink hyperlink = SiCTextBlock.FindHyperlink(e.OriginalSource);
                if (hyperlink != null)
                {
                    Hyperlink_PreviewMouseDown?.Invoke(hyperlink, e);
                }
            };
            AssociatedObject.ToolTip = toolTip;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ToolTip = null;
            base.OnDetaching();
        }
    }
}
