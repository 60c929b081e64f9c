/*
 * Shows one tool-aid entry in a selection list, labels it with a localized string for its
 * function, and sends the item back with the click type when it is clicked.
 */
using System.Windows;
using System.Windows.Controls;

using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonToolAidContent : SiCIconPresenterButton
    {
        #region fields
        private TextBlock _descriptionTextBlock;
        #endregion

        public SiSToolAidItemInfo ToolAidItem
        {
            get { return (SiSToolAidItemInfo)ItemInfo; }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            if (newItemInfo == null)
            {
                return;
            }

            SiSToolAidItemInfo item = newItemInfo as SiSToolAidItemInfo;

            // An INVALID function, like a null info above, skips the label, so it keeps whatever
            // it showed before.
            if (item.m_eToolAidFunction != SiEToolAidFunction.TOOLAID_FUNCTION_INVALID &&
                ValidateDescriptionTextBox())
            {
                _descriptionTextBlock.Text = GetTextForFunction(item.m_eToolAidFunction);
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.selectionListKey = ListKey;
            data.selectionClickType = clickType;
            data.m_ToolAidItemInfo = (SiSToolAidItemInfo) ItemInfo;
            SendResponse(data);
        }

        /// <summary>
        /// Matches tool-aid infos with the same function as this item.
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSToolAidItemInfo item = info as SiSToolAidItemInfo;

            return item != null && ToolAidItem.m_eToolAidFunction == item.m_eToolAidFunction;
        }
        
        /// <summary>
        /// The resource key is "IDS_SidePanel_" plus the enum name; the method returns null when
        /// the resource is missing or not a string, which then clears the label.
        /// </summary>
        protected string GetTextForFunction(SiEToolAidFunction function)
        {
            var textId = Application.Current.TryFindResource("IDS_SidePanel_" + function.ToString()) as string;
            return textId;
        }
     
        /// <summary>
        /// Applies the template before the lookup so the part exists; the direct cast means an
        /// element of another type named "ToolAidFunction" throws instead of returning false.
        /// </summary>
        private bool ValidateDescriptionTextBox()
        {
            if (_descriptionTextBlock != null)
            {
                return true;
            }

            IconPresenter.ApplyTemplate();
            _descriptionTextBlock =
                (TextBlock) IconPresenter.Template.FindName("ToolAidFunction", IconPresenter);

            if (_descriptionTextBlock != null)
            {
                return true;
            }

            return false;
        }
    }
}
