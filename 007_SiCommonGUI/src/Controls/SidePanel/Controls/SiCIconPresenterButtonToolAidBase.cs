/*
 * Common base for tool-aid side-panel buttons, which are identified by their tool-aid function.
 * Each new item info writes the translated function name into the template's "ToolAidFunction"
 * text block, and a click sends the current item info back with the click type. Subclasses supply
 * the template and may replace the click handling and visual states.
 */
using System.Windows.Automation;
using System.Windows.Controls;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    abstract class SiCIconPresenterButtonToolAidBase : SiCIconPresenterButton
    {
        public VelleVan.Consts.SiSToolAidItemInfo ToolAidItem
        {
            get { return (VelleVan.Consts.SiSToolAidItemInfo)ItemInfo; }
        }

        private TextBlock _descriptionTextBlock;

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);
            if (newItemInfo == null)
            {
                return;
            }

            // Assumes a tool-aid info: any other non-null type makes info null and the next line
            // throws.
            VelleVan.Consts.SiSToolAidItemInfo info = newItemInfo as VelleVan.Consts.SiSToolAidItemInfo;
            if (info.m_eToolAidFunction != SiEToolAidFunction.UNKNOWN)
            {
                if (ValidateDescriptionTextBox())
                {
                    // Skipped silently when the template has no text block of that name.
                    _descriptionTextBlock.Text = GetTextForFunction(info.m_eToolAidFunction);
                }
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData();
            message.selectionListKey = ListKey;
            message.selectionClickType = clickType;
            // The current item info object itself is sent, with no copy made.
            message.m_ToolAidItemInfo = (VelleVan.Consts.SiSToolAidItemInfo)ItemInfo;
            SendResponse(message);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            var toolAidInfo = info as SiSToolAidItemInfo;
            // Items match when their tool-aid functions are equal.
            return toolAidInfo != null && ToolAidItem.m_eToolAidFunction == toolAidInfo.m_eToolAidFunction;
        }

        protected string GetTextForFunction(SiEToolAidFunction function)
        {
            // The key is built from the enum name, so infoSI gives "IDS_SidePanel_infoSI".
            return SiCLanguageManager.TranslateString("IDS_SidePanel_" + function);
        }

        private bool ValidateDescriptionTextBox()
        {
            if (_descriptionTextBlock != null)
                return true;

            // Cached after the first successful lookup; the direct cast throws if the named
            // element is not a TextBlock.
            _descriptionTextBlock = (TextBlock)IconPresenter.Template.FindName("ToolAidFunction", IconPresenter);
            return _descriptionTextBlock != null;
        }

        protected override object GetAutomationIdentification()
        {
            if (ToolAidItem != null)
            {
                return ToolAidItem.m_eToolAidFunction;
            }

            return null;
        }
    }
}
