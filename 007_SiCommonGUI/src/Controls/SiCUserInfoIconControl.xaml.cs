/*
 * Switches the icon's look through two named visual states per call: first a glow or pulse state,
 * then an icon state. Callers choose a whole appearance with one method.
 */
using System.Windows;              // FrameworkElement
using System.Windows.Controls;     // UserControl

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Interaction logic for SiCUserInfoIconControl.xaml
    /// </summary>
    public partial class SiCUserInfoIconControl : UserControl
    {
        public SiCUserInfoIconControl()
        {
            InitializeComponent();
        }

        public void ERROR_state()
        {
            // The glow state is set before the icon state, and both calls pass true so each change
            // animates. GoToState returns false and leaves the control unchanged when a state name
            // is not defined for the control.
            VisualStateManager.GoToState(this, "Red_Pulsar", true);
            VisualStateManager.GoToState(this, "IDI_ERROR", true);
        }

        public void ASTERISK_state()
        {
            VisualStateManager.GoToState(this, "Normal", true);
            VisualStateManager.GoToState(this, "IDI_ASTERISK", true);
        }

        public void MESSAGE_state()
        {
            VisualStateManager.GoToState(this, "Green_Pulsar", true);
            VisualStateManager.GoToState(this, "IDI_MESSAGE", true);

        }

        public void EXCLAMATION_state()
        {
            VisualStateManager.GoToState(this, "Red_Pulsar", true);
            VisualStateManager.GoToState(this, "IDI_EXCLAMATION", true);

        }

        public void QUESTION_state()
        {
            VisualStateManager.GoToState(this, "Normal", true);
            VisualStateManager.GoToState(this, "IDI_QUESTION", true);
        }

        public void IconOff()
        {
            // Unlike the other methods, this one passes false for useTransitions, so the glow and
            // the icon switch off at once without animation.
            VisualStateManager.GoToState(this, "GlowOff", false);
            VisualStateManager.GoToState(this, "IDI_IconOff", false);
        }
    }
}
