using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  /// <summary>
  /// Adapter for a restoration entry of a case, identified by its restoration id string, which also
  /// forms the automation id.
  /// </summary>
  public class SiCExtendedCaseDetailsRestorationElementInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<VelleVan.Consts.SiSExtendedCaseDetailsRestorationElementInfo>
  {
    public override string AutomationId => $"CaseDetailsRestoration_{ItemInfo.m_sRestorationID}";

    public SiCExtendedCaseDetailsRestorationElementInfoAdapterViewModel(SiSExtendedCaseDetailsRestorationElementInfo elementInfo)
     : base(elementInfo)
    {
    }

    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      return new SiCExtendedCaseDetailsRestorationViewModel(this);
    }

    /// <summary>
    /// Always sent as an Update with its restoration items removed, so the receiver gets no item
    /// list to treat as obsolete.
    /// </summary>
    public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
    {
      responseData.m_ExtendedCaseDetailsRestorationElementInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
      // update action is handled specifically
      responseData.m_ExtendedCaseDetailsRestorationElementInfo.eMsgAction = SiEMessageAction.Update;

      // no missing items will be sent back to nexus, because they would be deleted (obsolete). Missing items will be only deleted if the user confirms this action in the eset
      responseData.m_ExtendedCaseDetailsRestorationElementInfo?.m_aRestorationItems?.Clear();
      // selection must be inverted to send correct value back
      if (newSelectionStatus == true && ItemInfo.isSelected.HasValue)
      {
        // Only a true new selection with a known current state is inverted; otherwise the copied
        // flag goes back as it is.
        responseData.m_ExtendedCaseDetailsRestorationElementInfo.isSelected = !ItemInfo.isSelected;
      }
    }

    protected override object GetIdentifier(SiSExtendedCaseDetailsRestorationElementInfo info)
    {
      return info.m_sRestorationID;
    }
  }
}
