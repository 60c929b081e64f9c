/*
 * Shows one design mode as a selection-list button. The icon name and translated caption come from
 * the mode's enum name, and a click sends that mode back in a selection-list message. Buttons are
 * matched and identified by the mode value.
 */
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonDesignMode : SiCIconPresenterButton
    {
        public SiSDesignModeInfo DesignMode
        {
            get { return (SiSDesignModeInfo)ItemInfo; }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSDesignModeInfo info = newItemInfo as SiSDesignModeInfo;
            
            if (info != null)
            {
                string iconName = info.eDesignMode.ToString();

                // Names flagged by IsIgnore get neither an icon nor text, so the button keeps what
                // the base set.
                if (!SiSStringTemplates.IsIgnore(iconName))
                {
                    SetIconName(iconName);
                    // The translation key is "IDS_" plus the mode name, and a null result leaves
                    // the caption unchanged.
                    object translatedText = SiCLanguageManager.TranslateString("IDS_" + iconName);

                    if (translatedText != null)
                    {
                        SetText(translatedText.ToString());
                    }
                }
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData msg = new SiSMessageWFASelectionListData();
            msg.selectionListKey = ListKey;
            msg.selectionClickType = clickType;
            msg.m_eDesignMode = DesignMode.eDesignMode;

            SendResponse(msg);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSDesignModeInfo designModeInfo = info as SiSDesignModeInfo;

            // Two infos match when their design modes are equal, whatever object holds them.
            return (designModeInfo != null) && (this.DesignMode.eDesignMode == designModeInfo.eDesignMode);
        }

        protected override object GetAutomationIdentification()
        {
            if (DesignMode != null)
                return DesignMode.eDesignMode;
            else
                return null;
        }
    }
}
