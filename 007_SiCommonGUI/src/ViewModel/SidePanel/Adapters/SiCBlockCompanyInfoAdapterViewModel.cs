/*
 * Wraps a block-company info record as a side-panel list entry shown as a radio button, keyed by
 * its numeric ID and labelled through the name selector handed to the base class. The icon comes
 * from the record's image ID, with a default manufacturer image when no usable ID is present.
 * Updates merge only meaningful name and image values into the held record. Selection responses
 * carry a deep copy of that record.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public class SiCBlockCompanyInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<VelleVan.Consts.SiSBlockCompanyInfo>
  {
    public override ImageSource Icon
    {
      get
      {
        // An empty image ID or an ignore template skips the core-resource lookup; the same default
        // image ID is also passed to that lookup as its second argument.
        if (!string.IsNullOrEmpty(ItemInfo.m_ImageID) && !SiSStringTemplates.IsIgnore(ItemInfo.m_ImageID))
        {
          return SiCSidePanelHelper.GetImageBrushFromCoreResources<ImageSource>(ItemInfo.m_ImageID, "IDI_ManufacturerNone80", true);
        }

        return SiCSidePanelHelper.GetApplicationImageResource("IDI_ManufacturerNone80");
      }
    }

    public SiCBlockCompanyInfoAdapterViewModel(SiSBlockCompanyInfo itemInfo)
      : base(itemInfo, current => current.m_Name)
    {
    }

    protected override object GetIdentifier(VelleVan.Consts.SiSBlockCompanyInfo info)
    {
      return info.m_uiID;
    }

    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      return new SiCRadioButtonViewModel(this);
    }

    public override void Update(VelleVan.Consts.SiSBlockCompanyInfo updateInfo)
    {
      base.Update(updateInfo);
      // Each field is merged only when the incoming value is non-empty and not an ignore template,
      // so a partial update keeps the earlier name or image.
      if (!string.IsNullOrEmpty(updateInfo.m_Name) && !SiSStringTemplates.IsIgnore(updateInfo.m_Name))
      {
        // Notifies listeners of Description as well, so bound text refreshes along with the stored
        // name.
        this.SetField(ref ItemInfo.m_Name, updateInfo.m_Name);
        OnPropertyChanged("Description");
      }

      if (!string.IsNullOrEmpty(updateInfo.m_ImageID) && !SiSStringTemplates.IsIgnore(updateInfo.m_ImageID))
      {
        this.SetField(ref ItemInfo.m_ImageID, updateInfo.m_ImageID);
        OnPropertyChanged("Icon");
      }
    }

    public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus,
      SiSRangeInfo newRangeInfo)
    {
      // The record is deep-copied so that setting the selection on the response leaves this view
      // model's ItemInfo untouched.
      responseData.m_BlockCompanyInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
      responseData.m_BlockCompanyInfo.isSelected = newSelectionStatus;
    }
  }
}
