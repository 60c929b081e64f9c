/*
 * Shows dialog and popup windows for incoming dialog messages and reports the user's answers back
 * as WFA messages. Register puts each dialog message on the base command queue via Enqueue.
 * OnProcessCommand later dispatches it to Create, Update or Delete, which share the windows
 * dictionary keyed by dialog ID. When a window closes, OnWindowClosed builds its response, may
 * store it as a remembered answer, and removes the window from the dictionary. Remembered answers
 * live in user configuration under a hash of the dialog ID and are read back through the proxy
 * callback.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls;
using SiConfiguration;
using FenraNo;
using FenraNo.Base;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using System;
using System.Collections.Generic;
using System.Windows;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Managers
{
	internal class SiCDialogManager : SiCCommandQueue<SiSDialogInfo>
	{
		/// <summary>
		/// Instance of SiCDialogManager
		/// </summary>
		private static SiCDialogManager _instance;

		/// <summary>
		/// Dictionary containing all the windows - identified by the dialog ID
		/// </summary>
		private Dictionary<string, SiCModalWindow> _windows;

		/// <summary>
		/// Instance of SiCDialogManager ensure a Singleton pattern
		/// </summary>
		public static SiCDialogManager Instance
		{
			get
			{
				if (_instance == null)
					InitInstance();
				return _instance;
			}
		}

		private SiCDialogManager()
		{
			_windows = new Dictionary<string, SiCModalWindow>();
		}

		internal static void InitInstance()
		{
			if (_instance == null)
			{
				_instance = new SiCDialogManager();
				_instance.Register();
			}
		}

		private void Register()
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDialog)).Register((SiCAPIMessageHandler<SiSDialogInfo>.MsgDelegate)this.Enqueue);
			// The API dialog manager queries remembered answers through
			// HandleDataFromCallbackRoute.
			SiCAPIDialogManager.Instance.RegisterProxyCallback(this.HandleDataFromCallbackRoute);
		}

		private void Unregister()
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDialog)).Unregister((SiCAPIMessageHandler<SiSDialogInfo>.MsgDelegate)this.Enqueue);
		}

		protected override void OnProcessCommand(SiCHandledEventArgs<SiSDialogInfo> args)
		{
			SiSDialogInfo data = args.Data;

			switch (data.eMsgAction)
			{
				default:
					return;
				case SiEMessageAction.MA_Create:
					Create(data);
					break;
				case SiEMessageAction.MA_Update:
					Update(data);
					break;
				case SiEMessageAction.MA_Delete:
					Delete(data);
					break;
			}
		}

		private void Create(SiSDialogInfo info)
		{
			// A Create for an ID that is still open closes the old window first; the new window
			// then replaces the dictionary entry.
			if (_windows.ContainsKey(info.m_sID))
				Delete(info);

			// Side panels stay hidden unless the message sets the flag: a null flag gives true,
			// and an explicit false shows them.
			var isSidePanelHidden = true;
			if (info.m_tsIsSidePanelsHidden.HasValue)
				isSidePanelHidden = info.m_tsIsSidePanelsHidden.Value;

			if (info.m_tsIsPopup == true)
			{
				_windows[info.m_sID] = new SiCPopupWindow(info.m_sID, isSidePanelHidden);
			}
			else
			{
				var window = new SiCDialogWindow(info.m_sID, isSidePanelHidden);
				// The additional info grid appears only for export dialogs, and only when the user
				// notification configuration allows it.
				if ((info.m_eDialogType == SiEDialogType.MDT_EXPORT) && SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsAdditionalExportInfoAvailable)
				{
					window.HasAdditionalInfo = true;
					window.AdditionalInfoGridVisibility = Visibility.Visible;
				}
				else
				{
					window.HasAdditionalInfo = false;
					window.AdditionalInfoGridVisibility = Visibility.Collapsed;
				}

				_windows[info.m_sID] = window;
			}

			_windows[info.m_sID].Owner = Application.Current?.MainWindow;
			// Content is filled in before the close handler is attached and the window is shown.
			Update(info);
			_windows[info.m_sID].Closed += OnWindowClosed;
			_windows[info.m_sID].Show();
		}

		private void Update(SiSDialogInfo info)
		{
			if (_windows.ContainsKey(info.m_sID))
			{
				SiCModalWindow window = _windows[info.m_sID];

				// Only dialog and popup windows are updated; other window types in the dictionary
				// are left unchanged.
				if (window is SiCDialogWindow)
				{
					((SiCDialogWindow)window).Update(info);
				}
				else if (window is SiCPopupWindow)
				{
					((SiCPopupWindow)window).Update(info);
				}
			}
			else
			{
				if (SiCLogger.IsDevelopmentLoggingEnabled)
				{
					SiCLogger.LogWithObjectMembers(
						SiELogLevel.LL_WARN, 
						String.Format(
						"SiCDialogManager eMA_Update - Trying to access a List-Control that doesn't exist. Target {0}. Please initialize it with eMA_Create first.",
						info.m_sID
						),
						info
					);
				}
			}
		}

		private void Delete(SiSDialogInfo info)
		{
			if (_windows.ContainsKey(info.m_sID))
			{
				SiCModalWindow window = _windows[info.m_sID];
				
				// Cleanup is left to OnWindowClosed, which Create attached; Delete itself does not
				// remove the dictionary entry.
				window.Close();
			}
			else
			{
				if (SiCLogger.IsDevelopmentLoggingEnabled)
				{
					SiCLogger.LogWithObjectMembers(
						SiELogLevel.LL_WARN, 
						String.Format(
						"SiCDialogManager eMA_Delete - Trying to access a List-Control that doesn't exist. Target {0}. Please initialize it with eMA_Create first.",
						info.m_sID
						),
						info
					);
				}
			}
		}

		/// <summary>
		/// Sends WFA messages
		/// This function is called to enable a message route to the ApplicationGateway to the WFA app
		/// </summary>
		public void PostWFAMessage(SiSDialogInfo info)
		{
			SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFADialog(info));
		}

		private void OnWindowClosed(object sender, EventArgs e)
		{
			string ID = "";
			SiCDialogWindow dialogSender = sender as SiCDialogWindow;

			//Clean-Up, when we got a SiCDialogWindow
			if (dialogSender != null)
			{
				dialogSender.Closed -= OnWindowClosed;

				ID = dialogSender.Dialog.ID;

				// With responses suppressed the dialog closes silently: no answer is posted or
				// remembered, but the window is still cleaned up and removed.
				if (!dialogSender.SuppressResponseOnClose)
				{
					var responseData = dialogSender.PrepareResponseData();
					responseData.m_sID = ID;
					// The response reuses the dialog ID and carries MA_Delete, so the posted
					// message reports that dialog as deleted.
					responseData.eMsgAction = SiEMessageAction.MA_Delete;

					if (responseData.m_tsRememberAnswer == true)
					{
						// The stored value is always 1 here, whatever the response contains.
						RememberAnswer(responseData, 1);
					}

					this.PostWFAMessage(responseData);
				}

				dialogSender.CleanUp();

				if (_windows.ContainsKey(ID))
					_windows.Remove(ID);
			}
			else
			{
				// Popups follow the same path but skip the suppress check and CleanUp; senders of
				// any other type are ignored.
				var popupSender = sender as SiCPopupWindow;

				if(popupSender != null)
				{
					popupSender.Closed -= OnWindowClosed;

					ID = popupSender.Popup.ID;

					var responseData = popupSender.PrepareResponseData();
					responseData.m_sID = ID;
					responseData.eMsgAction = SiEMessageAction.MA_Delete;

					if (responseData.m_tsRememberAnswer == true)
					{
						RememberAnswer(responseData, 1);
					}

					this.PostWFAMessage(responseData);

					if (_windows.ContainsKey(ID))
						_windows.Remove(ID);
				}
			}
		}

		/// <summary>
		/// Generates a md5 from the dialog info
		/// </summary>
		public string GenerateRememberKey(SiSDialogInfo info)
		{
			// Only the dialog ID feeds the hash, so all dialogs sharing an ID share one remembered
			// answer.
			string input = info.m_sID;

			return SiCMD5Helper.GetMd5Hash(input);
		}

		/// <summary>
		/// Remembers the answer of a dialog in the user's responses configuration.
		/// </summary>
		public void RememberAnswer(SiSDialogInfo info, int value)
		{
			SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers, GenerateRememberKey(info), value);
		}

		public int GetRememberedAnswer(SiSDialogInfo info)
		{
			// -1 is passed as the default for dialogs with no stored answer.
			int defValue = -1;
			return SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers, GenerateRememberKey(info), defValue);
		}

		/// <summary>
		/// This method receives queries from the SiCAPIDialogManager and returns the remembered answer.
		/// </summary>
		private int HandleDataFromCallbackRoute(SiSDialogInfo info)
		{
			try
			{
				return GetRememberedAnswer(info);
			}
			catch
			{
				// Any failure reads as 0, which differs from both the -1 default and the 1 that
				// closing stores.
				return 0;
			}

		}
	}
}
