using System;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiConfiguration;


namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Singleton that receives help messages from the core and passes each one on to the help bar
    /// or the quick help, depending on its target.
    /// </summary>
    public class SiCHelpManager
    {

        #region === members, fields ===
        #region --- data members ---

        private bool _isAutoPlayActivated = false;

        #endregion member data

        #region --- properties ---

        private static SiCHelpManager _instance;

        /// <summary>
        /// SiCHelpBarManager subscribes to this event. SiCQuickHelpManager is created alongside it
        /// in InitInstance.
        /// </summary>
        public event Action<SiSMessageGUIHelpData> HelpBarMessageArrived;
        public event Action<SiSMessageGUIHelpData> QuickHelpMessageArrived;

        /// <summary>
        /// if autoplay for video should activated
        /// e.g. for automatic verification of the player
        /// </summary>
        public bool IsAutoPlayActivated { get=> _isAutoPlayActivated; private set => _isAutoPlayActivated = value; }

        #endregion properties

        #endregion members

        #region === methods ===

        /// <summary>
        /// Prevents a default instance of the <see cref="SiCHelpManager" /> class from being created.
        /// One instance of this class is allowed by singleton pattern
        /// </summary>
        private SiCHelpManager() { }

        /// <summary>
        /// Gets the constant instance of the manager.
        /// </summary>
        public static SiCHelpManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Initiates the singleton instance
        /// </summary>
        public static void InitInstance()
        {
            // Creates the instance, registers it with the core messages, then creates the two
            // dependent managers.
            if (_instance == null)
            {
                _instance = new SiCHelpManager();
                _instance.RegisterMessages();

                // _instance must already be set here. SiCHelpBarManager subscribes through
                // SiCHelpManager.Instance, which would otherwise start creating this manager
                // again.
                SiCHelpBarManager.InitInstance();
                SiCQuickHelpManager.InitInstance();
            }
        }

        protected virtual void OnHelpBarMessageArrived(SiSMessageGUIHelpData msgData)
        {
            HelpBarMessageArrived?.Invoke(msgData);
        }

        protected virtual void OnQuickHelpMessageArrived(SiSMessageGUIHelpData msgData)
        {
            QuickHelpMessageArrived?.Invoke(msgData);
        }

        /// <summary>
        /// Registers to messages from the core giving information about the new help items or deleting the old ones.
        /// </summary>
        private void RegisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIHelp)).Register(new SiCAPIMessageHandler<SiSMessageGUIHelpData>.MsgDelegate(OnMessageArrived));
        }

        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIHelp)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIHelpData>.MsgDelegate(OnMessageArrived));
        }

        /// <summary>
        /// Processes gui help messages. 
        /// </summary>
        /// <param name="data">The data comes from core containing help web pages to show in two different modes</param>
        private void OnMessageArrived(SiSMessageGUIHelpData data)
        {
            // Taken from every message, including messages whose target neither manager handles.
            IsAutoPlayActivated = data.m_bIsVideoAutoplayActive;
            // Messages with any other target are dropped.
            if (data.m_eHelpTarget == SiEHelpTarget.HELPTARGET_QUICK_HELP)
            {
                // post new requirement on the queue
                OnQuickHelpMessageArrived(data);

            }
            else if (data.m_eHelpTarget == SiEHelpTarget.HELPTARGET_HELP_BAR)
            {
                OnHelpBarMessageArrived(data);
            }
        }
        #endregion methods
    }
}
