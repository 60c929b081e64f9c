/*
 * Wraps a block shade-colour info record as a side-panel radio-button entry, identified by its
 * shade colour ID and described by its colour name. Update replaces the held record and copies the
 * ID and hex RGB text into two notifying properties for binding. Selection responses carry a deep
 * copy of the record.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public class SiCBlockShadeColorInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSBlockShadeColorInfo>
  {
    /// <summary>
    /// Both backing fields are written only through their property setters, which Update calls.
    /// </summary>
    private string _shadeBlockColorHEXRGB;
    private UInt32 _shadeBlockColorID;

    public SiCBlockShadeColorInfoAdapterViewModel(SiSBlockShadeColorInfo itemInfo)
     : base(itemInfo)
    {
    }

    public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.BlockShadeColor;

    public override string Description => ItemInfo.m_ShadeColorName;

    public string ShadeBlockColorHEXRGB
    {
      get => _shadeBlockColorHEXRGB;
      set
      {
        // The equality check suppresses change notifications when the same value is assigned
        // again.
        if (_shadeBlockColorHEXRGB != value)
        {
          _shadeBlockColorHEXRGB = value;
          OnPropertyChanged(nameof(ShadeBlockColorHEXRGB));
        }
      }
    }

    public uint ShadeBlockColorID
    {
      get => _shadeBlockColorID;
      set
      {
        if (_shadeBlockColorID != value)
        {
          _shadeBlockColorID = value;
          OnPropertyChanged(nameof(ShadeBlockColorID));
        }
      }
    }

    protected override object GetIdentifier(SiSBlockShadeColorInfo info)
    {
      return info.m_uiShadeColorID;
    }

    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      return new SiCRadioButtonViewModel(this);
    }

    public override void FillResponseData(
        SiSMessageWFASelectionListData responseData,
        bool? newSelectionStatus,
        SiSRangeInfo newRangeInfo)
    {
      responseData.m_BlockShadeColorInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
      // The selection flag is set on the response object itself rather than on the copied
      // shade-colour record.
      responseData.isSelected = newSelectionStatus;
    }

    public override void Update(VelleVan.Consts.SiSBlockShadeColorInfo updateInfo)
    {
      base.Update(updateInfo);
      // The whole record is replaced here, unlike the field-by-field merge used for the hex text
      // below.
      ItemInfo = updateInfo;
      ShadeBlockColorID = updateInfo.m_uiShadeColorID;
      // Only null and ignore templates are rejected, so an empty string still replaces the shown
      // hex value.
      if (updateInfo.m_ShadeColorHEXRGB != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ShadeColorHEXRGB))
      {
        ShadeBlockColorHEXRGB = updateInfo.m_ShadeColorHEXRGB;
      }
    }
  }
}
