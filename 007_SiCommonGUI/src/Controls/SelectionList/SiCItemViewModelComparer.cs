/*
 * Each class pairs one selection-list view model type with one list item info type and decides
 * whether a given view model and info describe the same entry. Every Compare takes the same path:
 * it tries `as` casts of x to the view model type and of y to the info type, and returns false
 * unless both succeed, so a null argument or an item of another kind returns false instead of
 * throwing. When both casts succeed, the result rests on a single key field, except in three
 * classes that compare no field at all. The classes hold no state, so one instance can serve any
 * number of calls.
 */
namespace SiCommonGUI.Controls.SelectionList
{
  using ViewModel.Data;
  using VelleVan.Consts;
  using FenraNo.SelectionList;

  internal class SiCItemViewModelComparerAcqAreaCalculation : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      // `as` gives null rather than throwing when x is null or of another view model type, and the
      // check below turns that into false.
      SiCAcqAreaCalculationInfoViewModel vmModel = x as SiCAcqAreaCalculationInfoViewModel;
      SiSAcqAreaCalculationInfo item = y as SiSAcqAreaCalculationInfo;

      if(vmModel != null && item != null)
      {
        // Equals is used here instead of ==, so the result follows the Equals of AreaType's type.
        // Entries with the same area type match whatever their other fields hold.
        return vmModel.AreaType.Equals(item.m_eAreaType);
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerAdhesiveCap : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCAdhesiveCapInfoViewModel vmModel = x as SiCAdhesiveCapInfoViewModel;
      SiSAdhesiveCapInfo item = y as SiSAdhesiveCapInfo;

      if(vmModel != null && item != null)
      {
        // Equal adhesive cap IDs are enough for a match; no other field of either side is
        // consulted.
        return item.m_uiAdhesiveCapID == vmModel.AdhesiveCapID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerArchiveInfo : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCConfigArchiveInfoViewModel vmModel = x as SiCConfigArchiveInfoViewModel;
      SiSConfigArchiveInfo item = y as SiSConfigArchiveInfo;

      // No field is compared, so every view model of this type matches every info of this type.
      if(vmModel != null && item != null)
      {
        return true;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerConfigInEos2M : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCConfigInEos2MInfoViewModel vmModel = x as SiCConfigInEos2MInfoViewModel;
      SiSConfigInEos2MInfo item = y as SiSConfigInEos2MInfo;

      if(vmModel != null && item != null)
      {
        // As in the archive comparer, only the two types are checked, so any such pair counts as
        // the same entry.
        return true;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerConfigInEosBlue : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCConfigInEosBlueInfoViewModel vmModel = x as SiCConfigInEosBlueInfoViewModel;
      SiSConfigInEosBlueInfo item = y as SiSConfigInEosBlueInfo;

      if(vmModel != null && item != null)
      {
        // Again only the types decide; every pair of these two types matches.
        return true;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerConfigOption : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCConfigOptionInfoViewModel vmModel = x as SiCConfigOptionInfoViewModel;
      SiSConfigOptionInfo item = y as SiSConfigOptionInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the option field alone, so two entries with the same option match even if
        // their other fields differ.
        return item.m_eOption == vmModel.Option;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerDevice : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCDeviceInfoViewModel vmModel = x as SiCDeviceInfoViewModel;
      SiSDeviceInfo item = y as SiSDeviceInfo;

      if(vmModel != null && item != null)
      {
        // Numeric serial comparison: the info's uiSerialNumber must equal the view model's
        // SerialNumber exactly.
        return item.uiSerialNumber == vmModel.SerialNumber;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerDeviceMCL : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCDeviceConfigurationMCLViewModel vmModel = x as SiCDeviceConfigurationMCLViewModel;
      SiSDeviceConfigurationMCL item = y as SiSDeviceConfigurationMCL;

      if(vmModel != null && item != null)
      {
        // string.Compare with ignoreCase set to true uses current-culture rules, so the serials
        // "ab12" and "AB12" match. Two null serials also compare equal and match, while null
        // against "" does not.
        return string.Compare(item.m_sSerialNumber, vmModel.SerialNumber, true) == 0;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerDeviceMCXL : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCDeviceConfigurationMCXLViewModel vmModel = x as SiCDeviceConfigurationMCXLViewModel;
      SiSDeviceConfigurationMCXL item = y as SiSDeviceConfigurationMCXL;

      if(vmModel != null && item != null)
      {
        // Same case-insensitive serial match as the MCL comparer, applied to the MCXL types.
        return string.Compare(item.m_sSerialNumber, vmModel.SerialNumber, true) == 0;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerDeviceService : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCConfigDeviceServiceInfoViewModel vmModel = x as SiCConfigDeviceServiceInfoViewModel;
      SiSConfigDeviceServiceInfo item = y as SiSConfigDeviceServiceInfo;

      if(vmModel != null && item != null)
      {
        // Matches on device type only, so at most one entry per device type can be told apart.
        return item.m_eDeviceType == vmModel.DeviceType;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerImplant : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCImplantInfoViewModel vmModel = x as SiCImplantInfoViewModel;
      SiSImplantInfo item = y as SiSImplantInfo;

      if(vmModel != null && item != null)
      {
        // The implant ID is the only key; equal IDs mean the same implant entry.
        return item.m_uiImplantID == vmModel.ImplantID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMaterial : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMaterialViewModel vmModel = x as SiCMaterialViewModel;
      SiSMaterial item = y as SiSMaterial;

      if(vmModel != null && item != null)
      {
        // Matches on material ID alone.
        return item.m_uiMaterialID == vmModel.MaterialID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMaterialClass : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMaterialClassInfoViewModel vmModel = x as SiCMaterialClassInfoViewModel;
      SiSMaterialClassInfo item = y as SiSMaterialClassInfo;

      if(vmModel != null && item != null)
      {
        // Material classes are matched by their numeric ID.
        return item.m_nID == vmModel.ID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMaterialProcessing : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMaterialProcessingViewModel vmModel = x as SiCMaterialProcessingViewModel;
      SiSMaterialProcessing item = y as SiSMaterialProcessing;

      if(vmModel != null && item != null)
      {
        // Equals is called on the info's processing mode, so the result follows that type's Equals
        // rather than the == operator used by most other comparers here.
        return item.eProcessingMode.Equals(vmModel.ProcessingMode);
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMillMode : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMillModeInfoViewModel vmModel = x as SiCMillModeInfoViewModel;
      SiSMillModeInfo item = y as SiSMillModeInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the mill mode value only.
        return item.eMillMode == vmModel.MillMode;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMillOptions : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMillOptionsInfoViewModel vmModel = x as SiCMillOptionsInfoViewModel;
      SiSMillOptionsInfo item = y as SiSMillOptionsInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the mill options value only; two entries with equal options count as the same
        // item.
        return item.eMillOptions == vmModel.MillOptions;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMillStackExport : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMillStackExportInfoViewModel vmModel = x as SiCMillStackExportInfoViewModel;
      SiSMillStackExportInfo item = y as SiSMillStackExportInfo;

      if(vmModel != null && item != null)
      {
        // The stack export value is the only key.
        return item.m_eStackExport == vmModel.StackExport;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerModelGenBase : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCModelGenBasePlateInfoViewModel vmModel = x as SiCModelGenBasePlateInfoViewModel;
      SiSModelGenBasePlateInfo item = y as SiSModelGenBasePlateInfo;

      if(vmModel != null && item != null)
      {
        // Base plate entries are matched by plate type alone.
        return item.m_ePlateType == vmModel.PlateType;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMultiblockAdapterItemInfo : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMultiblockAdapterItemInfoViewModel viewmodel = x as SiCMultiblockAdapterItemInfoViewModel;
      SiSMultiblockAdapterItemInfo item = y as SiSMultiblockAdapterItemInfo;

      if(viewmodel != null && item != null)
      {
        // Adapter items are matched by their position value, so two items at the same position
        // count as the same entry.
        return item.m_eItemPos == viewmodel.ItemPos;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMultiLayer : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCRestorationElementSelectorInfoViewModel vmModel = x as SiCRestorationElementSelectorInfoViewModel;
      SiSRestorationElementSelectorInfo item = y as SiSRestorationElementSelectorInfo;

      if(vmModel != null && item != null)
      {
        // Restoration element IDs are compared case-insensitively, for example "Layer1" and
        // "LAYER1" match; two null IDs also match.
        return string.Compare(item.m_sRestorationElementID, vmModel.RestorationElementID, true) == 0;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerMultiUnitAbutment : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCMultiUnitAbutmentInfoViewModel vmModel = x as SiCMultiUnitAbutmentInfoViewModel;
      SiSMultiUnitAbutmentInfo item = y as SiSMultiUnitAbutmentInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the multi-unit abutment ID alone.
        return item.m_uiMultiUnitAbutmentID == vmModel.MultiUnitAbutmentID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerOrthoExport : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCOrthoExportInfoViewModel vmModel = x as SiCOrthoExportInfoViewModel;
      SiSOrthoExportInfo item = y as SiSOrthoExportInfo;

      if(vmModel != null && item != null)
      {
        // Export entries are matched by their item function value only.
        return item.m_eItemFunction == vmModel.ItemFunction;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerParameterGroup : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCParameterGroupItemInfoViewModel vmModel = x as SiCParameterGroupItemInfoViewModel;
      SiSParameterGroupItemInfo item = y as SiSParameterGroupItemInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the parameter group type only.
        return item.m_eParameterGroupType == vmModel.ParameterGroupType;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerPatient : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCPatientViewModel vmModel = x as SiCPatientViewModel;
      SiSPatient item = y as SiSPatient;

      if(vmModel != null && item != null)
      {
        // UUIDs match regardless of letter case, so the same identifier written in upper-case or
        // lower-case hex is found either way.
        return string.Compare(item.m_sUUID, vmModel.UUID, true) == 0;
      }
      return false;
    }
  }

  /// <summary>
  /// Class <see cref="SiCItemViewModelComparerPickPoint"/> checks
  /// which pickpoint within a tile presenter shall be visualized.
  /// </summary>
  internal class SiCItemViewModelComparerPickPoint : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      // Both IDs are turned into text before comparing, so the result depends only on what
      // ToString gives for each side; for example 12 and 12 both give "12" and match.
      SiCPickPointInfoViewModel vmModel = x as SiCPickPointInfoViewModel;
      SiSPickPointInfo item = y as SiSPickPointInfo;

      // Cast complete, compare with null object
      if(vmModel != null && item != null)
      {
        // compare IDs (unique) and return result
        return string.Compare(item.m_uiID.ToString(), vmModel.ID.ToString(), true) == 0;
      }

      // cast not successfull, ids cannot be compared
      return false;
    }
  }

  internal class SiCItemViewModelComparerScanBodyOnePiece : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCScanBodyOnePieceInfoViewModel viewmodel = x as SiCScanBodyOnePieceInfoViewModel;
      SiSScanBodyOnePieceInfo item = y as SiSScanBodyOnePieceInfo;

      if(viewmodel != null && item != null)
      {
        // Scan bodies are matched by their numeric scan body ID.
        return item.m_uiScanBodyID == viewmodel.ScanBodyID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerScanbodyType : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCScanbodyTypeInfoViewModel vmModel = x as SiCScanbodyTypeInfoViewModel;
      SiSScanbodyTypeInfo item = y as SiSScanbodyTypeInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the scanbody type value only.
        return item.m_eScanbodyType == vmModel.ScanbodyType;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerShadeColor : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCShadeColorInfoViewModel vmModel = x as SiCShadeColorInfoViewModel;
      SiSShadeColorInfo item = y as SiSShadeColorInfo;

      if(vmModel != null && item != null)
      {
        // Shade colors are matched by their m_nID field.
        return item.m_nID == vmModel.ID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerShadeGroup : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCShadeGroupInfoViewModel vmModel = x as SiCShadeGroupInfoViewModel;
      SiSShadeGroupInfo item = y as SiSShadeGroupInfo;

      if(vmModel != null && item != null)
      {
        // Shade groups use the same m_nID rule as shade colors.
        return item.m_nID == vmModel.ID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerShadeGuide : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCShadeGuideInfoViewModel vmModel = x as SiCShadeGuideInfoViewModel;
      SiSShadeGuideInfo item = y as SiSShadeGuideInfo;

      if(vmModel != null && item != null)
      {
        // Shade guides are matched by m_nID as well.
        return item.m_nID == vmModel.ID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerStackBlockInfo : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCStackBlockInfoViewModel vmModel = x as SiCStackBlockInfoViewModel;
      SiSStackBlockInfo item = y as SiSStackBlockInfo;

      if(vmModel != null && item != null)
      {
        // Stack block IDs are compared case-insensitively with current-culture rules, and two null
        // IDs count as a match.
        return string.Compare(item.m_sID, vmModel.ID, true) == 0;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerThumbnail : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCThumbnailInfoViewModel vmModel = x as SiCThumbnailInfoViewModel;
      SiSThumbnailInfo item = y as SiSThumbnailInfo;

      if(vmModel != null && item != null)
      {
        // Equals is called on the info's GUID field, so when that field is a reference type it
        // must not be null for this call to return a result.
        return item.m_sGUID.Equals(vmModel.GUID);
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerThumbnailFilter : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCThumbnailFilterInfoViewModel vmModel = x as SiCThumbnailFilterInfoViewModel;
      SiSThumbnailFilterInfo item = y as SiSThumbnailFilterInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the thumbnail filter value only.
        return item.m_eThumbnailFilter == vmModel.ThumbnailFilter;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerThumbnailModify : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCThumbnailModifyInfoViewModel vmModel = x as SiCThumbnailModifyInfoViewModel;
      SiSThumbnailModifyInfo item = y as SiSThumbnailModifyInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the thumbnail modify value only.
        return item.m_eThumbnailModify == vmModel.ThumbnailModify;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerThumbnailOptions : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCThumbnailOptionsInfoViewModel vmModel = x as SiCThumbnailOptionsInfoViewModel;
      SiSThumbnailOptionsInfo item = y as SiSThumbnailOptionsInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the thumbnail options value only.
        return item.m_eThumbnailOptions == vmModel.ThumbnailOptions;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerThumbnailSelect : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCThumbnailSelectInfoViewModel vmModel = x as SiCThumbnailSelectInfoViewModel;
      SiSThumbnailSelectInfo item = y as SiSThumbnailSelectInfo;

      if(vmModel != null && item != null)
      {
        // Matches on the thumbnail select value only.
        return item.m_eThumbnailSelect == vmModel.ThumbnailSelect;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerTiBase : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCTiBaseInfoViewModel vmModel = x as SiCTiBaseInfoViewModel;
      SiSTiBaseInfo item = y as SiSTiBaseInfo;

      if(vmModel != null && item != null)
      {
        // Ti base entries are matched by their numeric ID.
        return item.m_uiTiBaseID == vmModel.TiBaseID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerTiBaseCompany : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCTiBaseCompanyInfoViewModel vmModel = x as SiCTiBaseCompanyInfoViewModel;
      SiSTiBaseCompanyInfo item = y as SiSTiBaseCompanyInfo;

      if(vmModel != null && item != null)
      {
        // Companies are matched by m_uiID alone.
        return item.m_uiID == vmModel.ID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerTiBaseConnection : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCTiBaseConnectionInfoViewModel vmModel = x as SiCTiBaseConnectionInfoViewModel;
      SiSTiBaseConnectionInfo item = y as SiSTiBaseConnectionInfo;

      if(vmModel != null && item != null)
      {
        // Connections are matched by their connection ID.
        return item.m_uiTiBaseConnectionID == vmModel.TiBaseConnectionID;
      }
      return false;
    }
  }

  internal class SiCItemViewModelComparerTiScan : SiISelectionListItemViewModelComparer
  {
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      SiCTiScanInfoViewModel vmModel = x as SiCTiScanInfoViewModel;
      SiSTiScanInfo item = y as SiSTiScanInfo;

      if(vmModel != null && item != null)
      {
        // Ti scan entries are matched by their ID; other fields are not consulted.
        return item.m_uiTiScanID == vmModel.TiScanID;
      }
      return false;
    }
  }
}
