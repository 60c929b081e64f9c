using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.CustomControls;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public class SiCCaseDetailsRestorationInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSCaseDetailsRestorationInfo>
  {
    public override string AutomationId
    {
      // Restoration entries are display-only, so their automation id and identifier come from the
      // restoration id alone.
      get { return "CaseDetailsRestoration_" + ItemInfo.m_sRestorationID; }
    }

    public SiCCaseDetailsRestorationInfoAdapterViewModel(SiSCaseDetailsRestorationInfo itemInfo)
      : base(itemInfo)
    {
    }

    /// <summary>
    /// do nothing as this viewmodel is not part of the responce messages
    /// </summary>
    /// <param name="responseData"></param>
    /// <param name="newSelectionStatus"></param>
    /// <param name="newRangeInfo"></param>
    public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
    {
      // This ViewModel is not part of the WFASelectionListDataresponse from MCAM
    }

    /// <summary>
    /// Restoration IDs are used as the identifier, so they must be unique within the list.
    /// </summary>
    protected override object GetIdentifier(SiSCaseDetailsRestorationInfo info)
    {
      return info.m_sRestorationID;
    }

    /// <summary>
    /// Creates a new SiCSidePanelItemViewModel
    /// </summary>
    /// <returns>the new SiCSidePanelItemViewModel</returns>
    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      return new SiCCaseDetailsRestorationViewModel(this);
    }
  }
}
