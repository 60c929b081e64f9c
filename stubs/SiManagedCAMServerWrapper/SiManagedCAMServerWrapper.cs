// Stands in for the SiManagedCAMServerWrapper namespace of the CAM server wrapper: the jobs, blanks, printing jobs and restorations the CAM server keeps (its store file holds them without the records they link to).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SiCAMManagedStructures;

namespace SiManagedCAMServerWrapper
{
  public class SManagedCamRestorationInfo
  {
    public string m_sId;
    public DateTime m_GeneratedAt;
    public DateTime m_ModifiedAt;
    public SiEProductionState m_eProductionState;
    public SiEDeviceGroupType m_eDeviceType;
    public bool m_bIsArchived;
    public bool m_bIsVisible;
    public bool m_bIsValid;
    public bool m_bIsUndefined;
    public bool m_bIsUpperJaw;
    public bool m_bIsPrintingMaterial;
    public string m_sPreviewGUID;
    public string m_sResourceKey;
    public string m_sPatientFullName;
    public string m_sDentistFullName;
    public string m_sTechnicianFullName;
    public string m_sOrderNumber;
    public string m_sToothNumber;
    public string m_sMaterialName;
    public string m_sManufacturerName;
    public string m_sBottomBurType;
    public uint m_uiFirstTooth;
    public uint m_uiLastTooth;
    public uint m_uiMaterialID;
    public uint m_uiManufacturerID;
    public uint m_uiMaterialClassGroupMPColorRGB;
    public int m_iIndicationTypeEnum;
    public int m_iStackRestorationTypeEnum;
    public float m_fWidthX;
    public float m_fLengthY;
    public float m_fHeightZ;
    public float m_fSizeXHeightOptimized;
    public float m_fSizeYHeightOptimized;
    public float m_fSizeZHeightOptimized;
    public List<SImplantData> m_Implants = new List<SImplantData>();
    [JsonIgnore] public List<SManagedCamJobInfo> m_Jobs;

    public SManagedCamRestorationInfo()
    {
    }

    /// <summary>A copy of the given restoration, sharing its lists.</summary>
    public SManagedCamRestorationInfo(SManagedCamRestorationInfo restoration)
    {
      foreach (var field in typeof(SManagedCamRestorationInfo).GetFields())
        field.SetValue(this, field.GetValue(restoration));
    }

    public bool IsInitializedViaJobs() => m_Jobs != null;

    /// <summary>Fills m_Jobs with the server's jobs that hold this restoration.</summary>
    public void InitializeViaJobs() => m_Jobs = SiCCAMServerStandIn.JobsHolding(this);

    public void InitializeViaJobs(List<SManagedCamJobInfo> jobs) => m_Jobs = jobs;

    public static SiCAMManagedApiBlankDB.SiManagedRestorationData ConvertIntoSiManagedRestorationData(SManagedCamRestorationInfo restoration) =>
      new SiCAMManagedApiBlankDB.SiManagedRestorationData { m_sGUID = restoration.m_sId, m_uiMaterialID = restoration.m_uiMaterialID, m_iIndicationTypeEnum = restoration.m_iIndicationTypeEnum };
  }

  public static class SiManagedCyUniqueIDWrapper
  {
    public static string GetUniqueID() => Guid.NewGuid().ToString();
  }

  public class SManagedCamJobRestorationInstanceInfo
  {
    public SManagedCamRestorationInfo m_RestorationInstanceInfo;
  }

  public class SManagedCamBlankInfo
  {
    public string m_sBlankGUID;
    public DateTime m_GeneratedAt;
    public DateTime m_ModifiedAt;
    public SiEProductionState m_eProductionState;
    public SiEDeviceGroupType m_eDeviceType;
    public SiEProcessingMode m_eProcessingMode;
    public bool m_bIsValid;
    public bool m_bIsRonde;
    public bool m_bHasBeenMachined;
    public string m_sBlankName;
    public string m_sDisplayName;
    public string m_sBlankColorName;
    public string m_sLOTNumber;
    public string m_sLegendGUID;
    public string m_sManufacturerName;
    public string m_sMaterialName;
    public string m_sPreviewGUID;
    public string m_sQRCodeID;
    public string m_sBlowFactorBarcode;
    public uint m_uiBlankID;
    public uint m_uiBlankColorID;
    public uint m_uiManufacturerID;
    public uint m_uiMaterialID;
    public uint m_uiMaterialClassGroupMPColorRGB;
    public float m_fBlowFactorX;
    public float m_fBlowFactorY;
    public float m_fBlowFactorZ;
    [JsonIgnore] public List<SManagedCamJobInfo> m_Jobs;
    private bool _initializedViaBlankDB;

    public bool IsInitializedViaJobs() => m_Jobs != null;

    public void InitializeViaJobs() => m_Jobs = SiCCAMServerStandIn.JobsOf(j => !j.m_bIsPrintingJob && j.m_sBlankGUID == m_sBlankGUID);

    /// <summary>The given jobs of the blank; without them, the jobs the server holds for it.</summary>
    public void InitializeViaJobs(List<SManagedCamJobInfo> jobs) => m_Jobs = jobs ?? SiCCAMServerStandIn.JobsOf(j => !j.m_bIsPrintingJob && j.m_sBlankGUID == m_sBlankGUID);

    public bool IsInitializedViaBlankDB() => _initializedViaBlankDB;

    public void InitializeViaBlankDB() => _initializedViaBlankDB = SiCCAMServerStandIn.Blank(m_sBlankGUID) != null;
  }

  public class SManagedCamPrintingJobInfo
  {
    public string m_sPrintingJobGUID;
    public DateTime m_GeneratedAt;
    public DateTime m_ModifiedAt;
    public string m_sBlankName;
    public string m_sDisplayName;
    public string m_sMaterialName;
    public string m_sPreviewGUID;
    public uint m_uiMaterialID;
    public uint m_uiMaterialClassGroupMPColorRGB;
    public int m_iPrinterPixelSizeEnum;
    public int m_iPrintingModeEnum;
    [JsonIgnore] public List<SManagedCamJobInfo> m_Jobs;
    private bool _initializedViaBlankDB;

    public bool IsInitializedViaJobs() => m_Jobs != null;

    public void InitializeViaJobs() => m_Jobs = SiCCAMServerStandIn.JobsOf(j => j.m_bIsPrintingJob && j.m_sPrintingJobInfoGUID == m_sPrintingJobGUID);

    public bool IsInitializedViaBlankDB() => _initializedViaBlankDB;

    public void InitializeViaBlankDB() => _initializedViaBlankDB = SiCCAMServerStandIn.PrintingJob(m_sPrintingJobGUID) != null;
  }

  public class SManagedCamJobInfo
  {
    public string m_sJobGUID;
    public string m_sBlankGUID;
    public string m_sPrintingJobInfoGUID;
    public string m_sDisplayName;
    public bool m_bIsPrintingJob;
    public bool m_bIsLocked;
    public bool m_bIsValid;
    public SiEDeviceGroupType m_eDeviceType;
    public SiEProductionState m_eProductionState;
    public DateTime m_ProcessedAt;
    public DateTime m_ModifiedAt;
    [JsonIgnore] public SManagedCamBlankInfo m_Blank;
    [JsonIgnore] public SManagedCamPrintingJobInfo m_PrintingJobInfo;
    [JsonIgnore] public List<SManagedCamRestorationInfo> m_PlacedItems;

    public void InitializeBlank() => m_Blank = SiCCAMServerStandIn.Blank(m_sBlankGUID);

    public void InitializeBlank(SManagedCamBlankInfo blank) => m_Blank = blank;

    public void InitializePrintingJobInfo() => m_PrintingJobInfo = SiCCAMServerStandIn.PrintingJob(m_sPrintingJobInfoGUID);

    public void InitializePrintingJobInfo(SManagedCamPrintingJobInfo printingJob) => m_PrintingJobInfo = printingJob;

    /// <summary>Reads the restorations placed in this job from the server.</summary>
    public void InitializePlacedItems() => m_PlacedItems = SiCCAMServerStandIn.PlacedItems(m_sJobGUID);

    public void InitializePlacedItems(List<SManagedCamRestorationInfo> placedItems) => m_PlacedItems = placedItems;
  }
}
