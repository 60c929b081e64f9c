/*
 * Switches the icon control between message kinds. Each public method sets two visual states: a
 * glow state (Red_Pulsar, Green_Pulsar, Normal or GlowOff) and a matching IDI_ icon state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

namespace SiCommonGUI.Controls
{
	public partial class SiCUserInfoIconControl : UserControl
	{
		public SiCUserInfoIconControl()
		{
			this.InitializeComponent();
		}

		public void ERROR_state()
		{
			// ERROR and EXCLAMATION share the red glow and differ only in the icon state.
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
			// IconOff passes false, so both states switch instantly without transition animations,
			// unlike the other methods.
			VisualStateManager.GoToState(this, "GlowOff", false);
			VisualStateManager.GoToState(this, "IDI_IconOff", false);
		}
	}
}
