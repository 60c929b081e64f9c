using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Handles crystal layer progress bar messages, coming from the core.
    /// </summary>
    public class SiCCrystalLayerManager
    {
        /// <summary>
        /// Singleton instance
        /// </summary>
        private static SiCCrystalLayerManager _instance;

        /// <summary>
        /// At most one progress bar exists. A create message builds it and a delete message drops
        /// it.
        /// </summary>
        private SiCCrystalLayerProgressBar _progressBarControl;

        private SiCCrystalLayerManager() { }

        /// <summary>
        /// Public access function.
        /// </summary>
        public static SiCCrystalLayerManager Instance
        {
            get
            {
                // just in case someone calls the singleton after our GUI process terminated (COM connection close)
                SiCCrystalLayerManager.InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Creating instance
        /// </summary>
        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCCrystalLayerManager();
                _instance.Register();
            }
        }


        #region message handler

        /// <summary>
        /// Register this object to our API message.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICrystalLayerLevel2)).Register(OnMessageArrived);
        }

        /// <summary>
        /// Unregister this object from our API message.
        /// </summary>
        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICrystalLayerLevel2)).Unregister(OnMessageArrived);
        }

        private void OnMessageArrived(SiSMessageGUICrystalLayerProgressBarData data)
        {
            if (data.eMsgAction == SiEMessageAction.eMA_Create)
            {
                // A repeated create keeps the existing bar and does not apply the new data. Only
                // update messages change it after that.
                if (_progressBarControl == null)
                {
                    _progressBarControl = new SiCCrystalLayerProgressBar();
                    _progressBarControl.Update(data);
                }

                // The check stops the same control from being added twice to the layer items, for
                // example on a repeated create.
                if (!SiCConfigurationLayerManager.Instance.Items.Contains(_progressBarControl))
                {
                    SiCConfigurationLayerManager.Instance.Items.Add(_progressBarControl);
                }
            }
            else if (data.eMsgAction == SiEMessageAction.eMA_Update && _progressBarControl != null)
            {
                _progressBarControl.Update(data);
            }
            else if (data.eMsgAction == SiEMessageAction.eMA_Delete)
            {
                if (SiCConfigurationLayerManager.Instance.Items.Contains(_progressBarControl))
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(_progressBarControl);
                }
                // Cleared so the next create builds a fresh bar from its own data.
                _progressBarControl = null;
            }
        }

        #endregion message handler
    }
}
