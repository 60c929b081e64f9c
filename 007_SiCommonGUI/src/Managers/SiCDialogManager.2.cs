/*
 * Turns core dialog messages into WPF windows and turns each window's closing into a response
 * message for the core. Messages from SiCAPIMessageGUIDialog are queued through Enqueue, and
 * OnProcessCommand dispatches them by eMsgAction to Create, Update or Delete. Every open window is
 * kept in _windows under its dialog ID. When a window closes, OnWindowClosed builds the response,
 * may store a remembered answer, posts it back as a WFA message and drops the entry. The proxy
 * callback registered with SiCAPIDialogManager reads those stored answers back so the core can see
 * them.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.Helpers;
using FenraNo;
using FenraNo.Base;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Handles dialog messages, coming from the core, and shows them as dialog or popup windows.
    /// </summary>
    internal class SiCDialogManager : SiCCommandQueue<SiSDialogInfo>
    {
        private static SiCDialogManager _instance;
        /// <summary>
        /// Maps dialog ID to its open window; an entry is added in Create and removed only in
        /// OnWindowClosed.
        /// </summary>
        private Dictionary<string, SiCModalWindow> _windows;

        /// <summary>
        /// Public access function.
        /// </summary>
        public static SiCDialogManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    SiCDialogManager.InitInstance();
                }

                return _instance;
            }
        }

        private SiCDialogManager()
        {
            _windows = new Dictionary<string, SiCModalWindow>();
        }

        /// <summary>
        /// Creating instance
        /// </summary>
        internal static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCDialogManager();
                _instance.Register();
            }
        }

        #region message handler

        /// <summary>
        /// Register this object to our API messages.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDialog)).Register(Enqueue);
            // Lets the core ask for a remembered answer outside the message queue; Unregister does
            // not undo this registration.
            SiCAPIDialogManager.Instance.RegisterProxyCallback(HandleDataFromCallbackRoute);
        }

        /// <summary>
        /// Unregister this object from all API messages.
        /// </summary>
        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDialog)).Unregister(Enqueue);
        }

        protected override void OnProcessCommand(SiCHandledEventArgs<SiSDialogInfo> args)
        {
            SiSDialogInfo data = args.Data;
            switch (data.eMsgAction)
            {
                case SiEMessageAction.eMA_Create:
                    this.Create(data);
                    break;

                case SiEMessageAction.eMA_Update:
                    this.Update(data);
                    break;

                case SiEMessageAction.eMA_Delete:
                    this.Delete(data);
                    break;

                default:
                    break;
            }
        }

        private void Create(SiSDialogInfo info)
        {
            // A second create for an ID that is already open closes the old window first, which
            // runs OnWindowClosed and posts its response, before a new window takes the key.
            if (_windows.ContainsKey(info.m_sID))
            {
                this.Delete(info);
            }

            if (info.m_tsIsPopup == true)
            {
                _windows[info.m_sID] = new Controls.SiCPopupWindow(info.m_sID);
            }
            else
            {
                _windows[info.m_sID] = new Controls.SiCDialogWindow(info.m_sID);
            }

            // Center window.
           _windows[info.m_sID].Owner = Application.Current?.MainWindow;

            // Content is applied before the Closed handler is attached and before Show, so the
            // window never appears without its settings.
            this.Update(info); // after creating we will apply necessary settings.

            _windows[info.m_sID].Closed += OnWindowClosed;
            _windows[info.m_sID].Show();
        }

        private void Update(SiSDialogInfo info)
        {
            if (_windows.ContainsKey(info.m_sID))
            {
                SiCModalWindow s = _windows[info.m_sID];
                // Only dialog and popup windows are updated; any other window type in the map is
                // ignored.
                if (s is SiCDialogWindow)
                {
                    (s as SiCDialogWindow).Update(info);
                    return;
                }
                else if (s is SiCPopupWindow)
                {
                    (s as SiCPopupWindow).Update(info);
                    return;
                }
            }
            else if (SiCLogger.IsDevelopmentLoggingEnabled)
            {
                SiCLogger.LogWithObjectMembers(SiELogLevel.eLL_Info, $"SiCDialogManager eMA_Update - Trying to access a List-Control that doesn't exist. Target {info.m_sID}. Please initialize it with eMA_Create first.", info);
            }
        }

        private void Delete(SiSDialogInfo info)
        {
            if (_windows.ContainsKey(info.m_sID))
            {
                Window s = _windows[info.m_sID];
                // Closing does not touch _windows directly; OnWindowClosed removes the entry when
                // the Closed event fires.
                s.Close();
            }
            else if (SiCLogger.IsDevelopmentLoggingEnabled)
            {
                SiCLogger.LogWithObjectMembers(SiELogLevel.eLL_Info, $"SiCDialogManager eMA_Delete - Trying to access a List-Control that doesn't exist. Target {info.m_sID}. Please initialize it with eMA_Create first.", info);
            }
        }

        public void PostWFAMessage(SiSDialogInfo info)
        {
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFADialog(info));
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            string dialogKey;
            if (sender is SiCDialogWindow)
            {
                (sender as SiCDialogWindow).Closed -= OnWindowClosed;

                // The key comes from the window itself, not from a message, so this works for
                // closes the user starts as well as core deletes.
                dialogKey = (sender as SiCDialogWindow).Dialog.ID;
                SiCDialogWindow d = (sender as SiCDialogWindow);

                // A dialog window can suppress its response; CleanUp and removal from the map
                // still run either way.
                if (!d.SuppressResponseOnClose)
                {
                    SiSDialogInfo info = d.PrepareResponseData();
                    info.m_sID = dialogKey;
                    info.eMsgAction = SiEMessageAction.eMA_Delete;

                    if (info.m_tsRememberAnswer == true)
                    {
                        // Stores 1 under the hashed dialog ID; GetRememberedAnswer then returns 1
                        // for that ID instead of the default -1.
                        this.RememberAnswer(info, 1);
                    }
                    PostWFAMessage(info);
                }
                d.CleanUp();

                if (_windows.ContainsKey(dialogKey))
                {
                    _windows.Remove(dialogKey);
                }
            }
            else if (sender is SiCPopupWindow)
            {
                (sender as SiCPopupWindow).Closed -= OnWindowClosed;

                dialogKey = (sender as SiCPopupWindow).Popup.ID;
                SiCPopupWindow p = (sender as SiCPopupWindow);

                SiSDialogInfo info = p.PrepareResponseData();
                info.m_sID = dialogKey;
                info.eMsgAction = SiEMessageAction.eMA_Delete;

                if (info.m_tsRememberAnswer == true)
                {
                    this.RememberAnswer(info, 1);
                }
                PostWFAMessage(info);

                if (_windows.ContainsKey(dialogKey))
                {
                    _windows.Remove(dialogKey);
                }
            }
        }

        #endregion message handler

        #region RememberAnswers

        /// <summary>
        /// The key depends only on m_sID, so any dialog with the same ID shares one remembered
        /// answer.
        /// </summary>
        public string GenerateRememberKey(SiSDialogInfo info)
        {
            string key = SiCMD5Helper.GetMd5Hash(info.m_sID);
            return key;
        }

        public void RememberAnswer(SiSDialogInfo info, int value)
        {
            SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers, this.GenerateRememberKey(info), value);
        }

        public int GetRememberedAnswer(SiSDialogInfo info)
        {
            int defaultValue = -1;
            // Returns -1 when nothing has been stored for this dialog ID.
            int memory = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers, this.GenerateRememberKey(info), defaultValue, false);
            return memory;
        }

        /// <summary>
        /// Gives the core the stored value: -1 if nothing was remembered, 1 after a remembered
        /// answer, and 0 if reading the configuration throws.
        /// </summary>
        private int HandleDataFromCallbackRoute(SiSDialogInfo info)
        {
            try
            {
                return this.GetRememberedAnswer(info);
            }
            catch
            {
                return 0;
            }
        }

        #endregion RememberAnswers
    }
}
