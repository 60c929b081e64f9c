/*
 * Turns certain entries of a side panel selection list into messages for the 3D legend and passes
 * them to SiCLegendManager. ProcessItems walks the list once. One toggle entry decides whether the
 * legend is added or removed. Each of five color entries is converted by AddLegendItemInfo into a
 * legend row, stored in a per-call dictionary and marked invisible in the side panel list. After
 * the walk exactly one message, or none, is built from the resulting action. ADD sends a header,
 * five color rows in fixed order and, with the facelift theme, a separator; UPDATE sends only the
 * collected rows; REMOVE sends an empty 3D list. The action and the dictionary are instance state
 * shared by both methods: the action is reset at the start of each call and the dictionary is
 * cleared at its end.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace SiCommonGUI.Controls.Legend
{
    public class SiCSidePanelLegendAdapter
    {
        #region Internal members

        /// <summary>
        /// Key passed to the most recent ProcessItems call; GetSidePanelSelectionListKey returns
        /// it, and it holds its default value until the first call.
        /// </summary>
        private SiCSelectionListKey m_ListKey;
        /// <summary>
        /// Action chosen while scanning the current list: NONE at the start, UPDATE once a color
        /// entry is converted, and ADD or REMOVE when the toggle entry is seen. It selects which
        /// message ProcessItems sends.
        /// </summary>
        private SiEMessageAction m_eCurrentMessageAction;
        /// <summary>
        /// Color rows collected during one ProcessItems call, keyed by legend function. It must be
        /// empty on entry because Dictionary.Add rejects a key already present, which is why
        /// ProcessItems clears it after sending.
        /// </summary>
        private Dictionary<SiELegendFunction, SiSLegendItemInfo> m_dictCurrentItems;

        /// <summary>
        /// ARGB hex colors, one per legend function. AddLegendItemInfo receives them for collected
        /// rows, and the ADD branch uses them for rows it has to create itself.
        /// </summary>
        private string m_OcclusionColor = "#FFFF0000";
        private string m_ProtusionColor = "#FF696969";
        private string m_MediotrusionColor = "#FF008000";
        private string m_LaterotrusionColor = "#FF0000FF";
        private string m_LateroProtusionColor = "#FFFFFF00";

        /// <summary>
        /// Read once when the instance is constructed, so a theme change afterwards does not affect
        /// this instance's header type or separator. It is true only for the ETierDental scheme
        /// combined with the EFacelift style.
        /// </summary>
        private bool m_bIsFaceliftActive = FenraNo.SiCThemeSettings.CurrentColorScheme == FenraNo.EColorSchemes.ETierDental
                                         && FenraNo.SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.EFacelift;


        #endregion

        /// <summary>
        /// Shared instance, created on the first access to Instance or the first call to
        /// InitInstance.
        /// </summary>
        static SiCSidePanelLegendAdapter _instance = null;

        /// <summary>
        /// Creates the shared instance lazily before returning it, so this getter does not return
        /// null.
        /// </summary>
        public static SiCSidePanelLegendAdapter Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        #region Interface members

        public SiCSidePanelLegendAdapter()
        {
            m_dictCurrentItems = new Dictionary<SiELegendFunction, SiSLegendItemInfo>();
        }
        /// <summary>
        /// Creates the shared instance only when none exists; further calls leave the existing one
        /// in place.
        /// </summary>
        internal static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCSidePanelLegendAdapter();
            }
        }

        #endregion

        /// <summary>
        /// Builds one legend row from a side panel color entry and stores it under its legend
        /// function. Visibility, selection, enabled state and toggle value are copied from the
        /// entry. The sort index is the legend function's numeric value, so rows sort in enum order
        /// whatever their side panel order, and the legend type comes from the side panel
        /// configuration. A second entry with the same legend function in one call makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        private void AddLegendItemInfo(VelleVan.Consts.SiSSidePanelItemInfo sidePanelInfo, SiELegendFunction legendFunction, string color)
        {
            // Set message action to Update, if not set before.
            if (m_eCurrentMessageAction == SiEMessageAction.E_MSG_ACTION_NONE)
            {
                m_eCurrentMessageAction = SiEMessageAction.E_MSG_ACTION_UPDATE;
            }

            SiSLegendItemInfo legendInfo = new VelleVan.Consts.SiSLegendItemInfo();
            // The row carries whatever action is current at this moment: UPDATE if the toggle
            // entry has not been reached yet, otherwise ADD or REMOVE from that entry. The ADD
            // branch of ProcessItems later sets it to ADD.
            legendInfo.eMsgAction = m_eCurrentMessageAction;
            legendInfo.isVisible = sidePanelInfo.isVisible;
            legendInfo.isSelected = sidePanelInfo.isSelected;
            legendInfo.isEnabled = sidePanelInfo.isEnabled;
            legendInfo.m_toggleValue = sidePanelInfo.m_toggleValue;
            legendInfo.m_eLegendFunction = legendFunction;
            legendInfo.m_uiSortIndex = (ulong)legendFunction;
            legendInfo.m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D;
            legendInfo.m_eLegendType = SiCommonGUI.Managers.SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.LegendInfo_LegendType;

            legendInfo.m_sValue = color;

            if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.LegendInfo_AddColor)
            {
                legendInfo.m_sValue = color;
            }

            m_dictCurrentItems.Add(legendFunction, legendInfo);
        }

        public SiCSelectionListKey GetSidePanelSelectionListKey()
        {
            return m_ListKey;
        }

        /// <summary>
        /// Returns the path of this source file, which CallerFilePath supplies at compile time
        /// because callers pass no argument. It prefixes the item IDs of the header and the
        /// separator.
        /// </summary>
        private static string __FILE__([CallerFilePath] string fileName = "")
        {
            return fileName;
        }

        /// <summary>
        /// Scans the side panel items, sends at most one legend message and then clears the
        /// collected rows. The color entries in the list are changed in place: their isVisible is
        /// set to false.
        /// </summary>
        public void ProcessItems(ref SiSMessageGUISelectionListData data, SiCSelectionListKey listKey)
        {
            m_ListKey = listKey;
            // Reset so that an action from the previous call cannot carry into this one. With no
            // matching entries it stays NONE and no message is sent.
            m_eCurrentMessageAction = SiEMessageAction.E_MSG_ACTION_NONE;

            // Largest side panel sort index in the list, used only for the separator's position.
            // For example, indices 3, 7 and 5 give 7, and the separator gets 8.
            ulong maxSortIndex = 0;
            foreach (SiSSidePanelItemInfo sidePanelItem in data.aSidePanelItemList)
            {
                maxSortIndex = Math.Max(maxSortIndex, sidePanelItem.m_uiSortIndex);

                // Entries of other types only contribute to the sort index above. If the toggle
                // entry appears more than once, the last one decides the action.
                switch (sidePanelItem.m_eSidePanelItemType)
                {
                    case SiESidePanelItemType.E_SP_IT_ANALYZE_RESTORATION_CONTACTS_4P:
                        // A missing toggle value counts as off: null or false gives REMOVE, and
                        // only true gives ADD.
                        if (!sidePanelItem.m_toggleValue.HasValue || sidePanelItem.m_toggleValue == false)
                        {
                            m_eCurrentMessageAction = SiEMessageAction.E_MSG_ACTION_REMOVE;
                            break;
                        }
                        m_eCurrentMessageAction = SiEMessageAction.E_MSG_ACTION_ADD;
                        break;
                    // Each color entry becomes a legend row with its fixed color and is then
                    // marked invisible in the side panel list.
                    case SiESidePanelItemType.E_SP_IT_ANALYZE_RESTORATION_CONTACTS_FLO_LP:
                        AddLegendItemInfo(sidePanelItem, SiELegendFunction.E_LEGEND_FUNCTION_4P_LP, m_LateroProtusionColor);
                        sidePanelItem.isVisible = false;
                        break;
                    case SiESidePanelItemType.E_SP_IT_ANALYZE_RESTORATION_CONTACTS_FLO_LT:
                        AddLegendItemInfo(sidePanelItem, SiELegendFunction.E_LEGEND_FUNCTION_4P_LT, m_LaterotrusionColor);
                        sidePanelItem.isVisible = false;
                        break;
                    case SiESidePanelItemType.E_SP_IT_ANALYZE_RESTORATION_CONTACTS_FLO_MT:
                        AddLegendItemInfo(sidePanelItem, SiELegendFunction.E_LEGEND_FUNCTION_4P_MT, m_MediotrusionColor);
                        sidePanelItem.isVisible = false;
                        break;
                    case SiESidePanelItemType.E_SP_IT_ANALYZE_RESTORATION_CONTACTS_FLO_OCC:
                        AddLegendItemInfo(sidePanelItem, SiELegendFunction.E_LEGEND_FUNCTION_4P_Occlusion, m_OcclusionColor);
                        sidePanelItem.isVisible = false;
                        break;
                    case SiESidePanelItemType.E_SP_IT_ANALYZE_RESTORATION_CONTACTS_FLO_P:
                        AddLegendItemInfo(sidePanelItem, SiELegendFunction.E_LEGEND_FUNCTION_4P_Protusion, m_ProtusionColor);
                        sidePanelItem.isVisible = false;
                        break;
                }

            }
            #region Add legend info


            // Header Text
            if (m_eCurrentMessageAction == SiEMessageAction.E_MSG_ACTION_ADD)
            {
                // ADD sends a complete legend: the header first, then the occlusion, protrusion,
                // mediotrusion, laterotrusion and LP rows in that order, then the optional
                // separator. Rows absent from this list are filled with defaults: visible,
                // enabled, toggle off and the plain 3D color type.
                SiSMessageGUILegendData guiLegendData = new SiSMessageGUILegendData();
                guiLegendData.aLegendItemList = new List<SiSLegendItemInfo>();

                guiLegendData.eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD;

                SiSLegendItemInfo legendItem = new VelleVan.Consts.SiSLegendItemInfo();
                legendItem.eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD;
                legendItem.isVisible = true;
                // Header style depends on the facelift flag read at construction.
                legendItem.m_eLegendType = m_bIsFaceliftActive ? VelleVan.Consts.SiELegendType.E_LEGEND_TYPE_3D_CONTACT_HEADER_ANALYZE_FLO : VelleVan.Consts.SiELegendType.E_LEGEND_TYPE_3D_3P_CONTACT_HEADER;
                legendItem.m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D;
                legendItem.m_sValue = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_SidePanel_eSPIT_AnalyzeRestorationContactsOcclusalCompass");
                // Item ID is this file's compile-time path, then "_Header", then the target type's
                // enum name, e.g. "<path>_HeaderE_LEGEND_TARGET_TYPE_3D".
                legendItem.m_sItemID = $"{__FILE__()}_Header{SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D.ToString()}";
                guiLegendData.aLegendItemList.Add(legendItem);

                // Occlusion
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.E_LEGEND_FUNCTION_4P_Occlusion, out legendItem))
                {
                    // A collected row keeps the action that was current when it was built, e.g.
                    // UPDATE if it came before the toggle entry, so it is set to ADD here.
                    legendItem.eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD;
                }
                else
                {
                    // Default row for an occlusion entry that was not in the list. The four blocks
                    // below follow the same pattern with their own function and color.
                    legendItem = new SiSLegendItemInfo
                    {
                        eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD,
                        isVisible = true,
                        isEnabled = true,
                        m_toggleValue = false,
                        m_eLegendFunction = SiELegendFunction.E_LEGEND_FUNCTION_4P_Occlusion,
                        m_uiSortIndex = (UInt64)SiELegendFunction.E_LEGEND_FUNCTION_4P_Occlusion,
                        m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D,
                        m_eLegendType = SiELegendType.E_LEGEND_TYPE_3D_COLOR,
                        m_sValue = m_OcclusionColor
                    };
                }

                guiLegendData.aLegendItemList.Add(legendItem);

                // Protusion
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.E_LEGEND_FUNCTION_4P_Protusion, out legendItem))
                {
                    legendItem.eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD;
                }
                else
                {
                    legendItem = new SiSLegendItemInfo
                    {
                        eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD,
                        isVisible = true,
                        isEnabled = true,
                        m_toggleValue = false,
                        m_eLegendFunction = SiELegendFunction.E_LEGEND_FUNCTION_4P_Protusion,
                        m_uiSortIndex = (UInt64)SiELegendFunction.E_LEGEND_FUNCTION_4P_Protusion,
                        m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D,
                        m_eLegendType = SiELegendType.E_LEGEND_TYPE_3D_COLOR,
                        m_sValue = m_ProtusionColor
                    };
                }

                guiLegendData.aLegendItemList.Add(legendItem);

                // Mediotrusion
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.E_LEGEND_FUNCTION_4P_MT, out legendItem))
                {
                    legendItem.eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD;
                }
                else
                {
                    legendItem = new SiSLegendItemInfo
                    {
                        eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD,
                        isVisible = true,
                        isEnabled = true,
                        m_toggleValue = false,
                        m_eLegendFunction = SiELegendFunction.E_LEGEND_FUNCTION_4P_MT,
                        m_uiSortIndex = (UInt64)SiELegendFunction.E_LEGEND_FUNCTION_4P_MT,
                        m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D,
                        m_eLegendType = SiELegendType.E_LEGEND_TYPE_3D_COLOR,
                        m_sValue = m_MediotrusionColor
                    };
                }

                guiLegendData.aLegendItemList.Add(legendItem);

                // Laterotrusion
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.E_LEGEND_FUNCTION_4P_LT, out legendItem))
                {
                    legendItem.eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD;
                }
                else
                {
                    legendItem = new SiSLegendItemInfo
                    {
                        eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD,
                        isVisible = true,
                        isEnabled = true,
                        m_toggleValue = false,
                        m_eLegendFunction = SiELegendFunction.E_LEGEND_FUNCTION_4P_LT,
                        m_uiSortIndex = (UInt64)SiELegendFunction.E_LEGEND_FUNCTION_4P_LT,
                        m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D,
                        m_eLegendType = SiELegendType.E_LEGEND_TYPE_3D_COLOR,
                        m_sValue = m_LaterotrusionColor
                    };
                }
                guiLegendData.aLegendItemList.Add(legendItem);

                // LP
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.E_LEGEND_FUNCTION_4P_LP, out legendItem))
                {
                    legendItem.eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD;
                }
                else
                {
                    legendItem = new SiSLegendItemInfo
                    {
                        eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD,
                        isVisible = true,
                        isEnabled = true,
                        m_toggleValue = false,
                        m_eLegendFunction = SiELegendFunction.E_LEGEND_FUNCTION_4P_LP,
                        m_uiSortIndex = (UInt64)SiELegendFunction.E_LEGEND_FUNCTION_4P_LP,
                        m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D,
                        m_eLegendType = SiELegendType.E_LEGEND_TYPE_3D_COLOR,
                        m_sValue = m_LateroProtusionColor
                    };
                }

                guiLegendData.aLegendItemList.Add(legendItem);

                // The separator sorts after every side panel item seen, because its index is
                // maxSortIndex + 1. Its item ID is built the same way as the header's.
                if (m_bIsFaceliftActive)
                {
                    legendItem = new SiSLegendItemInfo
                    {
                        eMsgAction = SiEMessageAction.E_MSG_ACTION_ADD,
                        isVisible = true,
                        m_eLegendType = SiELegendType.E_LEGEND_TYPE_3D_SEPERATION,
                        m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D,
                        m_sValue = String.Empty,
                        m_sItemID = $"{__FILE__()}_Separator{SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D.ToString()}",
                        m_uiSortIndex = maxSortIndex+1
                    };
                    guiLegendData.aLegendItemList.Add(legendItem);
                }

                guiLegendData.m_eLegendAppearance = SiELegendAppearance.E_LEGEND_APPEARANCE_VERTICAL;

                // Process
                SiCLegendManager.Instance.ProcessMessage(guiLegendData);
            }
            else if (m_eCurrentMessageAction == SiEMessageAction.E_MSG_ACTION_UPDATE)
            {
                // UPDATE means color entries were seen without the toggle entry. Only the
                // collected rows are sent, with no header or separator. Their order follows the
                // dictionary, and each row carries its legend-function sort index.
                SiSMessageGUILegendData guiLegendData = new SiSMessageGUILegendData();
                guiLegendData.eMsgAction = SiEMessageAction.E_MSG_ACTION_UPDATE;
                guiLegendData.aLegendItemList = new List<SiSLegendItemInfo>();
                guiLegendData.aLegendItemList.AddRange(m_dictCurrentItems.Values);

                SiCLegendManager.Instance.ProcessMessage(guiLegendData);
            }
            else if (m_eCurrentMessageAction == SiEMessageAction.E_MSG_ACTION_REMOVE)
            {
                // REMOVE sends an empty item list tagged only with the 3D target type; any
                // collected color rows are not included.
                SiSMessageGUILegendData guiLegendData = new SiSMessageGUILegendData();
                guiLegendData.eMsgAction = SiEMessageAction.E_MSG_ACTION_REMOVE;
                guiLegendData.aLegendItemList = new List<SiSLegendItemInfo>();
                guiLegendData.m_eLegendTargetType = SiELegendTargetType.E_LEGEND_TARGET_TYPE_3D;

                SiCLegendManager.Instance.ProcessMessage(guiLegendData);
            }
            #endregion

            // Emptied after every call, including calls that sent nothing, so the next call's Add
            // calls do not collide with this call's keys.
            m_dictCurrentItems.Clear();
        }
    }
}
