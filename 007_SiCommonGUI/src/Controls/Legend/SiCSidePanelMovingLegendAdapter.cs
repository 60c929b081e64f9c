/*
 * Converts side-panel selection-list data into moving-legend messages. ProcessItems stores the
 * list key and copies the five supported button types into m_dictCurrentItems through
 * AddLegendItemInfo, hiding them in the side panel. Meanwhile a REFCONTROL_BUTTON entry decides
 * between activating and deactivating the legend. The resulting action selects one of three
 * messages for SiCMovingLegendManager, and then the dictionary is cleared for the next call. The
 * legend model reads the stored key back when a toggle is clicked, so clicks reach the list that
 * last went through ProcessItems.
 */
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.Controls.Legend;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.Legend
{
    public class SiCSidePanelMovingLegendAdapter
    {
        #region Singleton
        #region members
        /// <summary>
        /// Created on first access to Instance, through InitInstance.
        /// </summary>
        private static SiCSidePanelMovingLegendAdapter _instance;
        #endregion
        internal static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCSidePanelMovingLegendAdapter();
            }
        }

        public static SiCSidePanelMovingLegendAdapter Instance            {
            get
            {
                InitInstance();
                return _instance;
            }
        }
        #endregion Singleton

        #region Membervariablen
        /// <summary>
        /// Key of the list from the last ProcessItems call. It holds its default value until the
        /// first call.
        /// </summary>
        private SiCSelectionListKey m_ListKey;
        /// <summary>
        /// Outcome of one ProcessItems pass. It stays UNDEFINED until a legend button or a
        /// REFCONTROL_BUTTON entry is seen.
        /// </summary>
        private SiEMessageAction m_eCurrentMessageAction;
        /// <summary>
        /// Legend copies collected during a single ProcessItems call, at most one per function. It
        /// is emptied at the end of each call.
        /// </summary>
        private readonly Dictionary<SiEMovingLegendFunction, SiSMovingLegendItemInfo> m_dictCurrentItems;
        #endregion

        public SiCSidePanelMovingLegendAdapter()
        {
            m_dictCurrentItems = new Dictionary<SiEMovingLegendFunction, SiSMovingLegendItemInfo>();
        }

        /// <summary>
        /// Copies visibility, selection, enabled state, toggle value and sort index from a
        /// side-panel entry into a toggle-button legend item aimed at the side panel. The first
        /// copy in a pass turns an UNDEFINED action into UPDATE, and each item takes the action
        /// current at that moment. Dictionary.Add throws ArgumentException if the same function
        /// appears twice in one pass.
        /// </summary>
        private void AddLegendItemInfo(SiSSidePanelItemInfo sidePanelInfo, SiEMovingLegendFunction legendFunction)
        {
            if (m_eCurrentMessageAction == SiEMessageAction.SI_EMA_UNDEFINED)
            {
                m_eCurrentMessageAction = SiEMessageAction.SI_UPDATE;
            }
            SiSMovingLegendItemInfo itemInfo = new SiSMovingLegendItemInfo();
            itemInfo.eMsgAction = m_eCurrentMessageAction;
            itemInfo.isVisible = sidePanelInfo.isVisible;
            itemInfo.isSelected = sidePanelInfo.isSelected;
            itemInfo.isEnabled = sidePanelInfo.isEnabled;
            itemInfo.m_toggleValue = sidePanelInfo.m_toggleValue;
            itemInfo.m_uiSortIndex = sidePanelInfo.m_uiSortIndex;
            itemInfo.m_eLegendFunction = legendFunction;
            itemInfo.m_eLegendTargetType = SiEMovingLegendTargetType.SI_EMLT_SIDEPANEL;
            itemInfo.m_eLegendType = SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO;
            m_dictCurrentItems.Add(legendFunction, itemInfo);
        }

        public SiCSelectionListKey GetSidePanelSelectionListKey()
        {
            return m_ListKey;
        }

        /// <summary>
        /// Takes one side-panel list, hides the legend buttons in it and tells the legend what to
        /// show. The last REFCONTROL_BUTTON entry sets the action to ACTIVATE or DISACTIVATE. If
        /// only legend buttons were seen, the action is UPDATE; if neither was seen, it stays
        /// UNDEFINED and nothing is sent. A REFCONTROL_BUTTON entry overrides UPDATE whether it
        /// comes before or after the buttons, because AddLegendItemInfo only upgrades UNDEFINED.
        /// </summary>
        public void ProcessItems(ref SiSMessageGUISelectionListData data, SiCSelectionListKey listKey)
        {
            // OnToggleButtonClick in the legend model reads this key to send clicks back to this
            // list.
            m_ListKey = listKey;
            // Reset so that an action from a previous call never carries over.
            m_eCurrentMessageAction = SiEMessageAction.SI_EMA_UNDEFINED;

            // fuer verhalten SiFastSelectionControl::SendRequest
            foreach (SiSSidePanelItemInfo sidePanelInfo in data.aSidePanelItemList)
            {
                switch (sidePanelInfo.m_eSidePanelItemType)
                {
                    case SiESidePanelItemType.SI_SPIT_REFCONTROL_BUTTON:
                        // A null or false toggle both mean deactivate. With several such entries,
                        // the last one wins.
                        if (sidePanelInfo.m_toggleValue != null && true == sidePanelInfo.m_toggleValue)
                        {
                            m_eCurrentMessageAction = SiEMessageAction.SI_ACTIVATE;
                        }
                        else
                        {
                            m_eCurrentMessageAction = SiEMessageAction.SI_DISACTIVATE;
                        }
                        break;
                }

                switch (sidePanelInfo.m_eSidePanelItemType)
                {
                    // 1. Liveicon
                    case SiESidePanelItemType.SI_SPIT_VIEWDIRECTION_BUTTON_XRAY:
                        AddLegendItemInfo(sidePanelInfo, SiEMovingLegendFunction.SI_EMLF_VIEWDIRECTION_BUTTON_XRAY);
                        // The entry in data is changed in place, so this button is hidden in the
                        // side panel once it is queued for the legend.
                        sidePanelInfo.isVisible = false;
                        break;
                    // 2. Wiedergabeicon
                    case SiESidePanelItemType.SI_SPIT_PROTOCOL_BUTTON_REPLAY:
                        AddLegendItemInfo(sidePanelInfo, SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_REPLAY);
                        sidePanelInfo.isVisible = false;
                        break;
                    // 3. Live
                    case SiESidePanelItemType.SI_SPIT_PROTOCOL_BUTTON_LIVE:
                        AddLegendItemInfo(sidePanelInfo, SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_LIVE);
                        sidePanelInfo.isVisible = false;
                        break;
                    // 4. Recon
                    case SiESidePanelItemType.SI_SPIT_REFCONTROL_BUTTON_RECON:
                        AddLegendItemInfo(sidePanelInfo, SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_RECON);
                        sidePanelInfo.isVisible = false;
                        break;
                    // 5. IOS
                    case SiESidePanelItemType.SI_SPIT_REFCONTROL_BUTTON_IOS:
                        AddLegendItemInfo(sidePanelInfo, SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_IOS);
                        sidePanelInfo.isVisible = false;
                        break;
                }
            }

            // Activation always sends all five buttons, in the fixed order XRAY, LIVE, REPLAY,
            // RECON, IOS. Buttons that arrived in this pass are reused with their action set to
            // ACTIVATE. Missing ones get a default that is visible, enabled and toggled off. For
            // example, a list holding only a REFCONTROL_BUTTON set to true sends five default
            // items.
            if (m_eCurrentMessageAction == SiEMessageAction.SI_ACTIVATE)
            {
                SiSMessageGUIMovingLegendData msg = new SiSMessageGUIMovingLegendData();
                msg.aLegendItemList = new List<SiSMovingLegendItemInfo>();
                msg.eMsgAction = SiEMessageAction.SI_ACTIVATE;

                SiSMovingLegendItemInfo itemInfo;
                if (m_dictCurrentItems.TryGetValue(SiEMovingLegendFunction.SI_EMLF_VIEWDIRECTION_BUTTON_XRAY, out itemInfo))
                {
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                }
                else
                {
                    // Default entry for a button that did not arrive in this pass. Its sort index
                    // is not assigned.
                    itemInfo = new SiSMovingLegendItemInfo();
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                    itemInfo.isVisible = true;
                    itemInfo.isEnabled = true;
                    itemInfo.m_toggleValue = false;
                    itemInfo.m_eLegendFunction = SiEMovingLegendFunction.SI_EMLF_VIEWDIRECTION_BUTTON_XRAY;
                    itemInfo.m_eLegendTargetType = SiEMovingLegendTargetType.SI_EMLT_SIDEPANEL;
                    itemInfo.m_eLegendType = SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO;
                }
                msg.aLegendItemList.Add(itemInfo);

                // Same lookup-or-default step, for the Live button.
                if (m_dictCurrentItems.TryGetValue(SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_LIVE, out itemInfo))
                {
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                }
                else
                {
                    itemInfo = new SiSMovingLegendItemInfo();
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                    itemInfo.isVisible = true;
                    itemInfo.isEnabled = true;
                    itemInfo.m_toggleValue = false;
                    itemInfo.m_eLegendFunction = SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_LIVE;
                    itemInfo.m_eLegendTargetType = SiEMovingLegendTargetType.SI_EMLT_SIDEPANEL;
                    itemInfo.m_eLegendType = SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO;
                }
                msg.aLegendItemList.Add(itemInfo);

                if (m_dictCurrentItems.TryGetValue(SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_REPLAY, out itemInfo))
                {
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                }
                else
                {
                    itemInfo = new SiSMovingLegendItemInfo();
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                    itemInfo.isVisible = true;
                    itemInfo.isEnabled = true;
                    itemInfo.m_toggleValue = false;
                    itemInfo.m_eLegendFunction = SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_REPLAY;
                    itemInfo.m_eLegendTargetType = SiEMovingLegendTargetType.SI_EMLT_SIDEPANEL;
                    itemInfo.m_eLegendType = SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO;
                }
                msg.aLegendItemList.Add(itemInfo);

                if (m_dictCurrentItems.TryGetValue(SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_RECON, out itemInfo))
                {
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                }
                else
                {
                    itemInfo = new SiSMovingLegendItemInfo();
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                    itemInfo.isVisible = true;
                    itemInfo.isEnabled = true;
                    itemInfo.m_toggleValue = false;
                    itemInfo.m_eLegendFunction = SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_RECON;
                    itemInfo.m_eLegendTargetType = SiEMovingLegendTargetType.SI_EMLT_SIDEPANEL;
                    itemInfo.m_eLegendType = SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO;
                }
                msg.aLegendItemList.Add(itemInfo);

                if (m_dictCurrentItems.TryGetValue(SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_IOS, out itemInfo))
                {
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                }
                else
                {
                    itemInfo = new SiSMovingLegendItemInfo();
                    itemInfo.eMsgAction = SiEMessageAction.SI_ACTIVATE;
                    itemInfo.isVisible = true;
                    itemInfo.isEnabled = true;
                    itemInfo.m_toggleValue = false;
                    itemInfo.m_eLegendFunction = SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_IOS;
                    itemInfo.m_eLegendTargetType = SiEMovingLegendTargetType.SI_EMLT_SIDEPANEL;
                    itemInfo.m_eLegendType = SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO;
                }
                msg.aLegendItemList.Add(itemInfo);

                SiCMovingLegendManager.Instance.ProcessMessage(msg);
            }
            else if (m_eCurrentMessageAction == SiEMessageAction.SI_UPDATE)
            {
                // An update forwards only the buttons seen in this pass, each already marked
                // UPDATE by AddLegendItemInfo.
                SiSMessageGUIMovingLegendData msg = new SiSMessageGUIMovingLegendData();
                msg.eMsgAction = SiEMessageAction.SI_UPDATE;
                msg.aLegendItemList = new List<SiSMovingLegendItemInfo>();
                msg.aLegendItemList.AddRange(m_dictCurrentItems.Values);
                SiCMovingLegendManager.Instance.ProcessMessage(msg);
            }
            else if (m_eCurrentMessageAction == SiEMessageAction.SI_DISACTIVATE)
            {
                // Hier kann das SiEMessageActionIF nicht verwendet werden, da jeder Eintrag einen unterschiedlichen Wert besitzt
                // und somit das Wert-Bit-Mapping nicht eindeutig ist!
                SiSMessageGUIMovingLegendData msg = new SiSMessageGUIMovingLegendData();
                // The empty list and the SIDEPANEL target type describe what to deactivate. The
                // buttons collected in this pass are not sent.
                msg.eMsgAction = SiEMessageAction.SI_DISACTIVATE;
                msg.aLegendItemList = new List<SiSMovingLegendItemInfo>();
                msg.m_eLegendTargetType = SiEMovingLegendTargetType.SI_EMLT_SIDEPANEL;
                SiCMovingLegendManager.Instance.ProcessMessage(msg);
            }
            // Cleared after every call, including when nothing was sent, so the next call's Add
            // starts from an empty dictionary.
            m_dictCurrentItems.Clear();
        }
    }
}
