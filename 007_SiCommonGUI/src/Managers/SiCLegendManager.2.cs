/*
 * Routes legend messages into the shared legend model. InitInstance creates the manager once and
 * registers OnMessageArrived for SiCAPIMessageGUILegend. ProcessMessage feeds a message through
 * the same path directly. The model is fetched only on the first Add message; until then each
 * message, item list included, has no effect. After that, a message's items are split by their own
 * action into add, update and remove batches, applied in that order.
 */
using System.Linq;
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.Controls.Legend;
using FenraNo.Markup;
using VelleVan;


namespace SiCommonGUI.Managers
{
    public class SiCLegendManager
    {
        #region Singleton
        private static SiCLegendManager instance;
        private SiCLegendModel _LegendModel;

        private SiCLegendManager() { }

        public static SiCLegendManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        static public void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCLegendManager();
                instance.Register();
            }
        }

        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUILegend)).Register(new SiCAPIMessageHandler<SiSMessageGUILegendData>.MsgDelegate(OnMessageArrived));
        }

        /// <summary>
        /// After this, InitInstance will not register again, because the instance already exists.
        /// </summary>
        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUILegend)).Unregister(new SiCAPIMessageHandler<SiSMessageGUILegendData>.MsgDelegate(OnMessageArrived));
        }


        public void ProcessMessage(SiSMessageGUILegendData data)
        {
            OnMessageArrived(data);
        }

        #endregion

        #region private method
        private void OnMessageArrived(SiSMessageGUILegendData data)
        {

            // An Add message after the model is set changes nothing here. A Remove message clears
            // the target's items before its own list is applied, so the list can refill that
            // target. A Remove message before any Add does nothing.
            if (data.eMsgAction == SiEMessageAction.Add && _LegendModel == null)
            {
                //Init Legend List Model
                _LegendModel = SiCLegendModel.Instance;
            }
            else if (data.eMsgAction == SiEMessageAction.Remove && _LegendModel != null)
            {
                // Remove all legend items belonging to this target for data.m_eLegendTargetType.
                _LegendModel.RemoveItemsForTarget(data.m_eLegendTargetType);
            }

            if (!(_LegendModel == null) && !(data.aLegendItemList == null))
            {
                // Items are filtered by their own eMsgAction, regardless of the message's action.
                // Items with any other action are dropped.
                _LegendModel.AddRange(data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.Add).ToList<SiSLegendItemInfo>());
                _LegendModel.UpdateRange(data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.Update).ToList<SiSLegendItemInfo>());
                _LegendModel.RemoveRange(data.aLegendItemList.Where(x => x.eMsgAction == SiEMessageAction.Remove).ToList<SiSLegendItemInfo>());
            }
        }
        #endregion

    }
}
