/*
 * Turns the occlusal-contact entries of a side panel selection-list message into one legend
 * message for SiCLegendManager. ProcessItems scans every side panel item. The compass item decides
 * whether the legend is built (set) or removed (reset). Each of the five dynamic contact items is
 * copied by AddLegendItemInfo into a dictionary keyed by legend function, given a fixed color, and
 * hidden in the side panel. Afterwards one message goes out: for set, a full legend with header,
 * five entries and an optional separator; for update, only the received entries; for reset, an
 * empty list; otherwise nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Interfaces;
using SiCommonGUI;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Manager;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Legend
{
    public class SiCSidePanelLegendAdapter
    {
        #region static
        /// <summary>
        /// Shared instance, created on first access to Instance.
        /// </summary>
        static SiCSidePanelLegendAdapter _instance;

        public static SiCSidePanelLegendAdapter Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Creates the shared instance only when none exists yet; later calls keep the existing
        /// one.
        /// </summary>
        static internal void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCSidePanelLegendAdapter();
            }
        }
        #endregion static

        #region private fields
        /// <summary>
        /// Legend colors as ARGB hex strings, one per contact kind, carried in m_sValue of both
        /// received and default entries.
        /// </summary>
        private string m_OcclusionColor = "#FFFF0000";
        private string m_ProtusionColor = "#FF696969";
        private string m_MediotrusionColor = "#FF008000";
        private string m_LaterotrusionColor = "#FF0000FF";
        private string m_LateroProtusionColor = "#FFFFFF00";
        /// <summary>
        /// Evaluated once when the adapter is constructed, so a later theme change does not switch
        /// the header type or add the separator for this instance.
        /// </summary>
        private bool m_bIsFaceliftActive = SiCThemeSettings.CurrentColorScheme == EColorSchemes.BlackElegant && SiCThemeSettings.CurrentControlStyle == EControlStyle.OnlyStyle;
        /// <summary>
        /// Key of the last list passed to ProcessItems, handed out by GetSidePanelSelectionListKey.
        /// </summary>
        private VelleVan.Consts.SiCSelectionListKey m_ListKey;
        /// <summary>
        /// Action for the current ProcessItems call: eNone until a compass item sets eSet or
        /// eReset, or a contact item sets eUpdate.
        /// </summary>
        private VelleVan.Consts.SiEMessageAction m_eCurrentMessageAction;
        /// <summary>
        /// Contact entries collected during one ProcessItems call, keyed by legend function and
        /// emptied at the end of each call.
        /// </summary>
        private Dictionary<VelleVan.Consts.SiELegendFunction, VelleVan.Consts.SiSLegendItemInfo> m_dictCurrentItems;
        #endregion private fields

        public SiCSidePanelLegendAdapter()
        {
            m_dictCurrentItems = new Dictionary<VelleVan.Consts.SiELegendFunction, SiSLegendItemInfo>();
        }

        /// <summary>
        /// Copies the side panel item's visibility, selection, enabled and toggle state into a new
        /// legend entry and stores it under legendFunction. The entry takes the action current at
        /// that moment: eUpdate if no compass item came earlier in the list, otherwise the
        /// compass's eSet or eReset. A second item with the same function in one call throws
        /// ArgumentException, because Dictionary.Add rejects duplicate keys.
        /// </summary>
        private void AddLegendItemInfo(VelleVan.Consts.SiSSidePanelItemInfo sidePanelInfo, VelleVan.Consts.SiELegendFunction legendFunction, string color)
        {
            if (m_eCurrentMessageAction == VelleVan.Consts.SiEMessageAction.eNone)
                m_eCurrentMessageAction = VelleVan.Consts.SiEMessageAction.eUpdate;

            VelleVan.Consts.SiSLegendItemInfo legendItemInfo = new VelleVan.Consts.SiSLegendItemInfo();
            legendItemInfo.eMsgAction = m_eCurrentMessageAction;
            legendItemInfo.isVisible = sidePanelInfo.isVisible;
            legendItemInfo.isSelected = sidePanelInfo.isSelected;
            legendItemInfo.isEnabled = sidePanelInfo.isEnabled;
            legendItemInfo.m_toggleValue = sidePanelInfo.m_toggleValue;
            legendItemInfo.m_eLegendFunction = legendFunction;
            // The sort index is the function's numeric enum value, so received entries sort by
            // their function.
            legendItemInfo.m_uiSortIndex = (uint)legendFunction;
            legendItemInfo.m_eLegendTargetType = VelleVan.Consts.SiELegendTargetType.eMultiple;
            // The legend type comes from the side panel configuration, whereas the default entries
            // built in ProcessItems always use eCheckBoxAndText.
            legendItemInfo.m_eLegendType = SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.LegendInfo_LegendType;
            legendItemInfo.m_sValue = color;

            if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.LegendInfo_AddColor)
                legendItemInfo.m_sValue = color;
            m_dictCurrentItems.Add(legendFunction, legendItemInfo);
        }

        public VelleVan.Consts.SiCSelectionListKey GetSidePanelSelectionListKey()
        {
            return m_ListKey;
        }

        public void ProcessItems(ref VelleVan.Consts.SiSMessageGUISelectionListData data, VelleVan.Consts.SiCSelectionListKey listKey)
        {
			#region __FILE__
			// Local helper whose CallerFilePath default is filled with this source file's path,
			// giving the header and separator IDs a prefix that is the same on every call.
			String __FILE__([System.Runtime.CompilerServices.CallerFilePath]String fileName = "")
			{
				return fileName;
			}
			#endregion __FILE__

            // Stores the key and clears the action, so an earlier call's action cannot carry over.
            this.m_ListKey = listKey;
            m_eCurrentMessageAction = SiEMessageAction.eNone;
            ulong maxSortIndex = 0;
            // Antagonist actions are sent within the same message. If only some are visible, the others are not visible already. => All items need to be checked.
            foreach (SiSSidePanelItemInfo itemInfo in data.aSidePanelItemList)
            {
                // Tracks the largest sort index of all side panel items, not only contact items,
                // to place the separator. Example: indices 3, 7 and 5 give 7, so the separator
                // gets 8.
                maxSortIndex = Math.Max(maxSortIndex, itemInfo.m_uiSortIndex);
                switch (itemInfo.m_eSidePanelItemType)
                {
                    case SiESidePanelItemType.ePIT_AnalyzeRestorationContactsOcclusalCompass:
                        // m_toggleValue must be null or a boxed bool. Null or false resets the
                        // legend and true builds it. This overrides any eUpdate set by an earlier
                        // contact item, so the compass item's state decides whenever it is
                        // present.
                        if (itemInfo.m_toggleValue == null || !(bool)itemInfo.m_toggleValue)
                            m_eCurrentMessageAction = VelleVan.Consts.SiEMessageAction.eReset;
                        else
                            m_eCurrentMessageAction = VelleVan.Consts.SiEMessageAction.eSet;
                        break;
                    case SiESidePanelItemType.ePIT_AnalyzeRestorationContactsDynamicLateroProtusion:
                        this.AddLegendItemInfo(itemInfo, SiELegendFunction.Item_5, m_LateroProtusionColor);
                        // Set only after AddLegendItemInfo has copied isVisible, so the legend
                        // entry keeps the item's original visibility while the side panel item is
                        // hidden.
                        itemInfo.isVisible = false;
                        break;
                    case SiESidePanelItemType.ePIT_AnalyzeRestorationContactsDynamicLaterotrusion:
                        this.AddLegendItemInfo(itemInfo, SiELegendFunction.Item_4, m_LaterotrusionColor);
                        itemInfo.isVisible = false;
                        break;
                    case SiESidePanelItemType.ePIT_AnalyzeRestorationContactsDynamicMediotrusion:
                        this.AddLegendItemInfo(itemInfo, SiELegendFunction.Item_3, m_MediotrusionColor);
                        itemInfo.isVisible = false;
                        break;
                    case SiESidePanelItemType.ePIT_AnalyzeRestorationContactsDynamicOcclusion:
                        this.AddLegendItemInfo(itemInfo, SiELegendFunction.Item_1, m_OcclusionColor);
                        itemInfo.isVisible = false;
                        break;
                    case SiESidePanelItemType.ePIT_AnalyzeRestorationContactsDynamicProtusion:
                        this.AddLegendItemInfo(itemInfo, SiELegendFunction.Item_2, m_ProtusionColor);
                        itemInfo.isVisible = false;
                        break;
                }
            }
            // Builds the full legend: a header, then Item_1 to Item_5 in fixed order, then a
            // separator when the facelift theme is active.
            if (m_eCurrentMessageAction == SiEMessageAction.eSet)
            {
                SiSMessageGUILegendData guiLegendData = new SiSMessageGUILegendData();
                guiLegendData.aLegendItemList = new List<SiSLegendItemInfo>();
                guiLegendData.eMsgAction = SiEMessageAction.eSet;

                SiSLegendItemInfo legendItemInfo = new SiSLegendItemInfo();
                legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                legendItemInfo.isVisible = true;
                // The header text is the translated compass label; its ID joins the file path,
                // "_Header" and the target type name.
                legendItemInfo.m_eLegendType = m_bIsFaceliftActive ? SiELegendType.eToggleHeader : SiELegendType.eHeader;
                legendItemInfo.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                legendItemInfo.m_sValue = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_SidePanel_eSPIT_AnalyzeRestorationContactsOcclusalCompass", "");
                legendItemInfo.m_sItemID = __FILE__()+"_Header"+SiELegendTargetType.eMultiple;
                guiLegendData.aLegendItemList.Add(legendItemInfo);

                // A received entry is reused with its action forced to eSet, even if it was stored
                // as eUpdate before the compass item appeared in the list. If no entry was
                // received, a default is built: visible, enabled, an unchecked checkbox with the
                // occlusion color. Items 2 to 5 below repeat this pattern with their own colors.
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.Item_1, out legendItemInfo))
                {
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                }
                else
                {
                    legendItemInfo = new VelleVan.Consts.SiSLegendItemInfo();
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                    legendItemInfo.isVisible = true;
                    legendItemInfo.isEnabled = true;
                    legendItemInfo.m_toggleValue = false;
                    legendItemInfo.m_eLegendFunction = SiELegendFunction.Item_1;
                    legendItemInfo.m_uiSortIndex = (uint)legendItemInfo.m_eLegendFunction;
                    legendItemInfo.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                    legendItemInfo.m_eLegendType = SiELegendType.eCheckBoxAndText;
                    legendItemInfo.m_sValue = m_OcclusionColor;
                }
                guiLegendData.aLegendItemList.Add(legendItemInfo);
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.Item_2, out legendItemInfo))
                {
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                }
                else
                {
                    legendItemInfo = new VelleVan.Consts.SiSLegendItemInfo();
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                    legendItemInfo.isVisible = true;
                    legendItemInfo.isEnabled = true;
                    legendItemInfo.m_toggleValue = false;
                    legendItemInfo.m_eLegendFunction = SiELegendFunction.Item_2;
                    legendItemInfo.m_uiSortIndex = (uint)legendItemInfo.m_eLegendFunction;
                    legendItemInfo.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                    legendItemInfo.m_eLegendType = SiELegendType.eCheckBoxAndText;
                    legendItemInfo.m_sValue = m_ProtusionColor;
                }
                guiLegendData.aLegendItemList.Add(legendItemInfo);
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.Item_3, out legendItemInfo))
                {
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                }
                else
                {
                    legendItemInfo = new VelleVan.Consts.SiSLegendItemInfo();
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                    legendItemInfo.isVisible = true;
                    legendItemInfo.isEnabled = true;
                    legendItemInfo.m_toggleValue = false;
                    legendItemInfo.m_eLegendFunction = SiELegendFunction.Item_3;
                    legendItemInfo.m_uiSortIndex = (uint)legendItemInfo.m_eLegendFunction;
                    legendItemInfo.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                    legendItemInfo.m_eLegendType = SiELegendType.eCheckBoxAndText;
                    legendItemInfo.m_sValue = m_MediotrusionColor;
                }
                guiLegendData.aLegendItemList.Add(legendItemInfo);
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.Item_4, out legendItemInfo))
                {
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                }
                else
                {
                    legendItemInfo = new VelleVan.Consts.SiSLegendItemInfo();
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                    legendItemInfo.isVisible = true;
                    legendItemInfo.isEnabled = true;
                    legendItemInfo.m_toggleValue = false;
                    legendItemInfo.m_eLegendFunction = SiELegendFunction.Item_4;
                    legendItemInfo.m_uiSortIndex = (uint)legendItemInfo.m_eLegendFunction;
                    legendItemInfo.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                    legendItemInfo.m_eLegendType = SiELegendType.eCheckBoxAndText;
                    legendItemInfo.m_sValue = m_LaterotrusionColor;
                }
                guiLegendData.aLegendItemList.Add(legendItemInfo);
                if (m_dictCurrentItems.TryGetValue(SiELegendFunction.Item_5, out legendItemInfo))
                {
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                }
                else
                {
                    legendItemInfo = new VelleVan.Consts.SiSLegendItemInfo();
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                    legendItemInfo.isVisible = true;
                    legendItemInfo.isEnabled = true;
                    legendItemInfo.m_toggleValue = false;
                    legendItemInfo.m_eLegendFunction = SiELegendFunction.Item_5;
                    legendItemInfo.m_uiSortIndex = (uint)legendItemInfo.m_eLegendFunction;
                    legendItemInfo.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                    legendItemInfo.m_eLegendType = SiELegendType.eCheckBoxAndText;
                    legendItemInfo.m_sValue = m_LateroProtusionColor;
                }
                guiLegendData.aLegendItemList.Add(legendItemInfo);
             
                if (m_bIsFaceliftActive)
                {
                    legendItemInfo = new SiSLegendItemInfo();
                    legendItemInfo.eMsgAction = SiEMessageAction.eSet;
                    legendItemInfo.isVisible = true;
                    legendItemInfo.m_eLegendType = SiELegendType.eSeparator;
                    legendItemInfo.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                    legendItemInfo.m_sValue = "";
                    legendItemInfo.m_sItemID = __FILE__() + "_Separator" + SiELegendTargetType.eMultiple;
                    // Sorts after every side panel sort index seen in this call.
                    legendItemInfo.m_uiSortIndex = maxSortIndex + 1;
                    guiLegendData.aLegendItemList.Add(legendItemInfo);
                }

                SiCLegendManager.Instance.ProcessMessage(guiLegendData);
            }
            else if (m_eCurrentMessageAction == SiEMessageAction.eUpdate)
            {
                // Reached when no compass item was present but at least one contact item was. Only
                // the entries received in this call are sent, in dictionary enumeration order,
                // with no header or defaults.
                SiSMessageGUILegendData guiLegendData = new SiSMessageGUILegendData();
                guiLegendData.eMsgAction = SiEMessageAction.eUpdate;
                guiLegendData.aLegendItemList = new List<SiSLegendItemInfo>();
                guiLegendData.aLegendItemList.AddRange(m_dictCurrentItems.Values);
                SiCLegendManager.Instance.ProcessMessage(guiLegendData);
            }
            else if (m_eCurrentMessageAction == SiEMessageAction.eReset)
            {
                // Reset sends an empty entry list carrying only the eMultiple target type.
                SiSMessageGUILegendData guiLegendData = new SiSMessageGUILegendData();
                guiLegendData.eMsgAction = SiEMessageAction.eReset;
                guiLegendData.aLegendItemList = new List<SiSLegendItemInfo>();
                guiLegendData.m_eLegendTargetType = SiELegendTargetType.eMultiple;
                SiCLegendManager.Instance.ProcessMessage(guiLegendData);
            }
            // Runs after whichever message was sent, or after none when the action stayed eNone
            // because neither a compass nor a contact item was found, so the next call starts with
            // an empty dictionary.
            m_dictCurrentItems.Clear();
        }
    }
}
