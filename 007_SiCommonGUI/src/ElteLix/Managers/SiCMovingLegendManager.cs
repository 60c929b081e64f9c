/*
 * Keeps one process-wide legend model and applies incoming moving-legend messages to it. The
 * manager is created lazily on first access to Instance or InitInstance. Creating it registers
 * OnMessageArrived with the API message handler, so messages reach it with no further setup, and
 * ProcessMessage feeds the same path directly. A message marked INIT creates the model if it is
 * absent, and one marked REMOVE clears items for its target. The item list is then split by each
 * item's own action into adds, updates and removals; until an INIT message arrives, every message
 * leaves the model untouched.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Legend;
using System.Linq;
using System.Collections.Generic;
 
namespace SiCommonGUI.Managers
{
    public class SiCMovingLegendManager
    {
        #region Instance related fields

        /// <summary>
        /// Shared instance; null until InitInstance first runs.
        /// </summary>
        private static SiCMovingLegendManager instance = null;
        /// <summary>
        /// Null until the first INIT message; every later message works on this same model.
        /// </summary>
        private SiCMovingLegendModel _LegendModel = null;

        #endregion


        #region Ctor

        private SiCMovingLegendManager()
        {
        }

        #endregion


        #region Properties

        /// <summary>
        ///  Property for moving legend manager instance
        /// </summary>
        public static SiCMovingLegendManager Instance
        {
            get
            {
                InitInstance();
                return SiCMovingLegendManager.instance;
            }
        }

        #endregion


        #region Instance methods

        /// <summary>
        /// Init instance
        /// </summary>
        public static void InitInstance()
        {
            // Only the first call creates and registers, so the handler is registered once; after
            // Unregister the instance stays set, so calling this again does not register it back.
            if (instance == null)
            {
                instance = new SiCMovingLegendManager();

                instance.Register();
            }
        }

        #endregion

        #region Auxilliary methods

        /// <summary>
        /// Registers method that will be called when 
        /// message arrives.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIMovingLegend)).Register(new SiCAPIMessageGUIMovingLegend.MsgDelegate(OnMessageArrived));
        }

        /// <summary>
        /// Unregisters method.
        /// </summary>
        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIMovingLegend)).Unregister(new SiCAPIMessageGUIMovingLegend.MsgDelegate(OnMessageArrived));
        }

        /// <summary>
        /// Process message.
        /// </summary>
        /// <param name="data"></param>
        public void ProcessMessage(SiSMessageGUIMovingLegendData data)
        {
            OnMessageArrived(data);
        }

        /// <summary>
        /// Method called when message is arrived
        /// </summary>
        /// <param name="data"></param>
        private void OnMessageArrived(SiSMessageGUIMovingLegendData data)
        {
            // A repeated INIT keeps the existing model and its items, and still falls through to
            // apply the item list below.
            if(data.eMsgAction == SiEMessageAction.MSG_ACTN_INIT && _LegendModel == null)
            {                
                _LegendModel = new SiCMovingLegendModel();
            }
            else if(data.eMsgAction == SiEMessageAction.MSG_ACTN_REMOVE)
            {
                if (_LegendModel != null)
                {
                    _LegendModel.RemoveItemsForTarget(data.m_eLegendTargetType);
                }
            }
            
            // Runs whatever the message action was: a REMOVE message for target T first clears T's
            // items, and items in its list marked INIT are then added back.
            if(_LegendModel != null && data.aLegendItemList != null)
            {
                //Add new items to model
                _LegendModel.AddRange(data.aLegendItemList.Where(x => x.eMsgAction== SiEMessageAction.MSG_ACTN_INIT).ToList());

                //Update existing Legend Items
                _LegendModel.UpdateRange(data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.MSG_ACTN_UPDATE).ToList());

                //Remove Legend Items that should be deleted
                _LegendModel.RemoveRange(data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.MSG_ACTN_REMOVE).ToList());
            }
        }
        #endregion
    }
}
