/*
 * Adapts a scan body type record to a side panel radio button keyed by m_eScanbodyType, choosing a
 * text-only variant when the theme asks for it, and writes the new selection into the response on
 * both the record and the message.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCScanbodyTypeInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSScanbodyTypeInfo>
    {
        public SiCScanbodyTypeInfoAdapterViewModel(SiSScanbodyTypeInfo itemInfo) : base(itemInfo, "IDS_{0}", "IDI_{0}80")
        {
        }

        protected override object GetIdentifier(SiSScanbodyTypeInfo info)
        {
            return info.m_eScanbodyType;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // The theme style is read each time a view is built, so items created after a style
            // change follow the new style.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Standard_textOnly)
            {
                return new SiCRadioButtonTextOnlyViewModel(this);
            }

            return new SiCRadioButtonViewModel(this);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData,
                                            bool? newSelectionStatus,
                                            SiSRangeInfo newRangeInfo)
        {
            // still used!!
            responseData.m_ScanbodyTypeInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_ScanbodyTypeInfo.isSelected = newSelectionStatus;

            responseData.isSelected = newSelectionStatus;
        }
    }
}
