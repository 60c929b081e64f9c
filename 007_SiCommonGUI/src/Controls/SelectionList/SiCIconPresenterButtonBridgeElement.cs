/*
 * Shows one bridge element of a restoration as a selection-list button and reports clicks on it.
 * When new item info arrives, the icon and caption are picked by restoration type: the first group
 * of types uses the design mode for both, area types pick a tooth-dependent icon, and all other
 * types use the enum name. The caption stacks the tooth number, the translated restoration type
 * and the translated design mode. The restoration element ID identifies the button for matching,
 * automation and click messages.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonBridgeElement : SiCIconPresenterButton
    {
        /// <summary>
        /// Casts the shared ItemInfo. A null ItemInfo gives null, and an ItemInfo of another info
        /// type throws an InvalidCastException.
        /// </summary>
        public SiSBridgeElementInfo BridgeInfo
        {
            get { return (SiSBridgeElementInfo)ItemInfo; }
        }

        /// <summary>
        /// Written only in the area branch of OnItemInfoChanged; it keeps the type of the last
        /// non-zero tooth number.
        /// </summary>
        private SiCOdontogramManager.SiEToothType _toothType;

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            // The base update runs first, so the icon and text set below override whatever the
            // base applied.
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            // Infos of any other type, and an undefined restoration type, leave the button as the
            // base left it.
            SiSBridgeElementInfo info = newItemInfo as SiSBridgeElementInfo;

            if (info != null)
            {
                if (info.m_eRestorationType != EInterfaceRestorationType.E_RT_UNDEFINED)
                {
                    switch (info.m_eRestorationType)
                    {
                        case EInterfaceRestorationType.E_RT_SOFIS_BASE:
                        case EInterfaceRestorationType.E_RT_SOFIS_EM:
                        case EInterfaceRestorationType.E_RT_SOFIS_EPK:
                        case EInterfaceRestorationType.E_RT_SOFIS_VERIFY:
                            {
                                if (info.m_eDesignMode != EDesignMode.E_DESIGN_MODE_UNDEFINED)
                                {
                                    // The design mode name is used directly as the icon name, and
                                    // "IDS_" plus that name as the translation key.
                                    SetIconName(info.m_eDesignMode.ToString());

                                    // Concatenating with "" turns a null translation into an empty
                                    // string, so an untranslated key keeps the current text.
                                    string t = "" + SiCLanguageManager.TranslateString("IDS_" + info.m_eDesignMode.ToString());

                                    if (t != "")
                                    {
                                        SetText(t);
                                    }
                                }
                            }
                            // Returns instead of breaking, so these types never get the three-line
                            // caption built below.
                            return;
                        case EInterfaceRestorationType.E_RT_AREA_CROWN:
                        case EInterfaceRestorationType.E_RT_AREA_BRIDGE:
                        case EInterfaceRestorationType.E_RT_AREA_INLAY:
                        case EInterfaceRestorationType.E_RT_AREA_VENEER:
                        case EInterfaceRestorationType.E_RT_AREA_ONLAY:
                        case EInterfaceRestorationType.E_RT_AREA_MISSING:
                            {
                                // Tooth number 0 is treated as having no tooth, so the plain enum
                                // name is used as the icon.
                                if (info.m_nToothNumber != 0)
                                {
                                    _toothType = SiCOdontogramManager.GetToothType((uint)info.m_nToothNumber);
                                    // The icon depends on both the restoration type and the
                                    // tooth's type, so one area type can show different icons on
                                    // different teeth.
                                    string iconName = SiCToothTypeIconHelper.TranslateAreaRestorationTypeToIconName(info.m_eRestorationType, _toothType);
                                    SetIconName(iconName);
                                }
                                else
                                {
                                    SetIconName(info.m_eRestorationType.ToString());
                                }
                            }
                            break;

                        default:
                            {
                                SetIconName(info.m_eRestorationType.ToString());
                            }
                            break;
                    }

                    string nextProcessingStep = "" + SiCLanguageManager.TranslateString("IDS_" + info.m_eRestorationType.ToString());
                    string prozessingType = "" + SiCLanguageManager.TranslateString("IDS_" + info.m_eDesignMode.ToString());
                    // The stored tooth number is converted through the manager instance for the
                    // odontogram currently in use. This runs even when the number is 0.
                    string toothNo = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)info.m_nToothNumber).ToString();

                    string text = string.Empty;

                    if (nextProcessingStep != null)
                    {
                        text = nextProcessingStep;

                        if (prozessingType != null)
                        {
                            if (toothNo != null)
                            {
                                // For example, tooth "14", type text "Crown" and mode text "Full"
                                // give three lines: "14", "Crown", "Full".
                                text = toothNo + "\n" + text + "\n" + prozessingType;
                            }
                            else
                            {
                                text = text + "\n" + prozessingType;
                            }
                        }
                    }

                    // Empty text keeps the previous caption.
                    if (text != string.Empty)
                    {
                        SetText(text);
                    }
                }
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            // The click is forwarded as a selection-list message carrying this list's key, the
            // click type and the element ID, so the receiver can tell which element was clicked.
            SiSMessageWFASelectionListData msg = new SiSMessageWFASelectionListData();
            msg.selectionListKey = ListKey;
            msg.selectionClickType = clickType;
            msg.m_sRestorationElementID = BridgeInfo.m_sRestorationElementID;

            SendResponse(msg);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSBridgeElementInfo bridgeInfo = info as SiSBridgeElementInfo;
            // Matches by element ID, not by reference, so a fresh info object for the same element
            // finds this button. Null and other info types never match.
            return (bridgeInfo != null) && (this.BridgeInfo.m_sRestorationElementID == bridgeInfo.m_sRestorationElementID);
        }

        protected override object GetAutomationIdentification()
        {
            if (BridgeInfo != null)
                return BridgeInfo.m_sRestorationElementID;
            else
                return null;
        }
    }
}
