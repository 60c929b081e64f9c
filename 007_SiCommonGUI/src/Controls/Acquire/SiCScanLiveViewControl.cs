/*
 * Declares a control with no members of its own; its static constructor overrides the default
 * style key, so its look comes from a style keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Acquire
{
    public class SiCScanLiveViewControl : System.Windows.Controls.Control
    {
        #region Construction
        static SiCScanLiveViewControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCScanLiveViewControl), new FrameworkPropertyMetadata(typeof(SiCScanLiveViewControl)));
        }

        public SiCScanLiveViewControl()
        {
        }

        #endregion Construction
    }
}
