using System.Windows;

using VelleVan.Consts;

using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Controls
{
	/// <summary>
	/// Represents the view model for displaying a text message in a dialog window.
	/// </summary>
	public class SiCDialogTextDisplayViewModel : DependencyObject, SiIMessageDataContainer<SiSDialogInfo>
	{
		/// <summary>
		/// Text that explains the dialog.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Text")]
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(SiCDialogTextDisplayViewModel),
				new FrameworkPropertyMetadata(string.Empty));

		/// <summary>
		/// Shows a checkbox for disabling the dialog window.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Zeigt die Checkbox zum deaktivieren der Nachricht an")]
		public bool IsDisableVisible
		{
			get { return (bool)GetValue(IsDisableVisibleProperty); }
			set { SetValue(IsDisableVisibleProperty, value); }
		}

		public static readonly DependencyProperty IsDisableVisibleProperty =
			DependencyProperty.Register("IsDisableVisible", typeof(bool), typeof(SiCDialogTextDisplayViewModel),
				new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Disables this message window.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Deaktiviert die zukünftige Anzeige der Nachricht")]
		public bool IsDisabled
		{
			get { return (bool)GetValue(IsDisabledProperty); }
			set { SetValue(IsDisabledProperty, value); }
		}

		public static readonly DependencyProperty IsDisabledProperty =
			DependencyProperty.Register("IsDisabled", typeof(bool), typeof(SiCDialogTextDisplayViewModel),
				new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Shows a deeplink.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Zeigt einen Deeplink an")]
		public bool IsDeeplinkVisible
		{
			get { return (bool)GetValue(IsDeeplinkVisibleProperty); }
			set { SetValue(IsDeeplinkVisibleProperty, value); }
		}

		public static readonly DependencyProperty IsDeeplinkVisibleProperty =
			DependencyProperty.Register("IsDeeplinkVisible", typeof(bool), typeof(SiCDialogTextDisplayViewModel),
				new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Target of the deeplink.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Ziel des Deeplinks (falls vorhanden)")]
		public string DeeplinkTarget
		{
			get { return (string)GetValue(DeeplinkTargetProperty); }
			set { SetValue(DeeplinkTargetProperty, value); }
		}

		public static readonly DependencyProperty DeeplinkTargetProperty =
			DependencyProperty.Register("DeeplinkTarget", typeof(string), typeof(SiCDialogTextDisplayViewModel),
				new FrameworkPropertyMetadata(string.Empty));

		/// <summary>
		/// Displayed text of the deeplink.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Text des Deeplinks")]
		public string DeeplinkText
		{
			get { return (string)GetValue(DeeplinkTextProperty); }
			set { SetValue(DeeplinkTextProperty, value); }
		}

		public static readonly DependencyProperty DeeplinkTextProperty =
			DependencyProperty.Register("DeeplinkText", typeof(string), typeof(SiCDialogTextDisplayViewModel),
				new FrameworkPropertyMetadata(string.Empty));

		/// <summary>
		/// Method used to fill the response data, which is to send back to the remote host application.
		/// </summary>
		/// <param name="responseData">The data structure the response data are to be filled in</param>
		/// <seealso cref="Update(VelleVan.Consts.SiSDialogInfo)"/>
		public void FillResponseData(ref SiSDialogInfo responseData)
		{
			//enable / disable
			responseData.m_textDisplayInfo = new SiSDialogTextDisplayInfo();
			// The disabled state is always sent back, whether true or false.
			responseData.m_textDisplayInfo.m_tsIsDisabled = IsDisabled;
			// if disabled, no further notifications are required --> set this in the root element
			if (IsDisabled)
			{
				// Only ever set to true here. When the message is not disabled, the root flag is
				// left as it was.
				responseData.m_tsRememberAnswer = true;
			}
		}

		/// <summary>
		/// Method used to update the display values after receiving an update message from the host application
		/// </summary>
		/// <param name="data">The data the presentation should display</param>
		/// <seealso cref="FillResponseData(ref VelleVan.Consts.SiSDialogInfo)"/>
		/// <seealso cref="SiSDialogInfo"/>
		public void Update(SiSDialogInfo data)
		{
			// A string is applied unless it is null or the ignore marker. An empty string is
			// applied and clears the value. Flags change only when the host sends them.
			if (data.m_textDisplayInfo != null)
			{
				SiSDialogTextDisplayInfo info = data.m_textDisplayInfo;
				if (info.m_sText != null && !SiSStringTemplates.IsIgnore(info.m_sText))
				{
					Text = info.m_sText;
				}
				if (info.m_sDeeplinkText != null && !SiSStringTemplates.IsIgnore(info.m_sDeeplinkText))
				{
					DeeplinkText = info.m_sDeeplinkText;
				}
				if (info.m_sDeeplinkTarget != null && !SiSStringTemplates.IsIgnore(info.m_sDeeplinkTarget))
				{
					DeeplinkTarget = info.m_sDeeplinkTarget;
				}
				// The nullable flags are applied only when present, so an omitted flag keeps its
				// current value.
				if (info.m_tsIsDisabled != null)
				{
					IsDisabled = (bool)info.m_tsIsDisabled;
				}
				if (info.m_tsShowDeeplink != null)
				{
					IsDeeplinkVisible = (bool)info.m_tsShowDeeplink;
				}
				if (info.m_tsShowDisable != null)
				{
					IsDisableVisible = (bool)info.m_tsShowDisable;
				}
			}
		}
	}
}
