/*
 * Receives GUI help API messages and forwards each one by its target: QUICKHELP data is raised as
 * QuickHelpMessageArrived, HELPBAR data as HelpBarMessageArrived, and any other target raises
 * neither event. Every message first updates IsAutoPlayActivated. The first InitInstance registers
 * with the API message handler and then initialises the help bar and quick help managers.
 */
using VelleVan;
using VelleVan.Consts;
using System;

namespace SiCommonGUI.Managers
{
    public class SiCHelpManager
    {
        private SiCHelpManager()
        {
        }

        private static SiCHelpManager _instance;
        public static SiCHelpManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCHelpManager();
                _instance.RegisterMessages();

                // _instance is already set at this point, so when SiCHelpBarManager subscribes
                // through SiCHelpManager.Instance it gets this object and no second initialisation
                // starts.
                SiCHelpBarManager.InitInstance();
                SiCQuickHelpManager.InitInstance();
            }
        }

        // ########################################################################
        // ########################################################################

        private bool _isAutoPlayActivated = false;
        public bool IsAutoPlayActivated
        {
            get
            {
                return _isAutoPlayActivated;
            }
            private set
            {
                _isAutoPlayActivated = value;
            }
        }

        // ########################################################################
        // ########################################################################

        public event Action<SiSMessageGUIHelpData> HelpBarMessageArrived;

        protected virtual void OnHelpBarMessageArrived(SiSMessageGUIHelpData msgData)
        {
            HelpBarMessageArrived?.Invoke(msgData);
        }

        // ########################################################################
        // ########################################################################

        public event Action<SiSMessageGUIHelpData> QuickHelpMessageArrived;

        protected virtual void OnQuickHelpMessageArrived(SiSMessageGUIHelpData msgData)
        {
            QuickHelpMessageArrived?.Invoke(msgData);
        }

        private void RegisterMessages()
        {
            // The cast picks the typed delegate for SiSMessageGUIHelpData payloads.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIHelp)).Register((SiCAPIMessageHandler<SiSMessageGUIHelpData>.MsgDelegate)OnMessageArrived);
        }

        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIHelp)).Unregister((SiCAPIMessageHandler<SiSMessageGUIHelpData>.MsgDelegate)OnMessageArrived);
        }

        // ########################################################################
        // ########################################################################

        private void OnMessageArrived(SiSMessageGUIHelpData data)
        {
            // The autoplay state is taken from every message, whatever its target, and before the
            // message is forwarded.
            IsAutoPlayActivated = data.m_bIsVideoAutoplayActive;

            if (data.m_eHelpTarget == SiEHelpTarget.QUICKHELP)
            {
                OnQuickHelpMessageArrived(data);
            }
            else
            if (data.m_eHelpTarget == SiEHelpTarget.HELPBAR)
            {
                OnHelpBarMessageArrived(data);
            }
        }
    }
}
