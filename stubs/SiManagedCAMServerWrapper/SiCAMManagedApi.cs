// Stands in for the SiCAMManagedApiBlankDB and SiCAMManagedApiParameter namespaces of the CAM server wrapper: the blank database and the CAM parameters, answered from what the CAM server stand-in keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using SiCAMManagedStructures;
using SiManagedCAMServerWrapper;

namespace SiCAMManagedApiBlankDB
{
  /// <summary>What the blank database needs to know of a restoration.</summary>
  public class SiManagedRestorationData
  {
    public string m_sGUID;
    public uint m_uiMaterialID;
    public int m_iIndicationTypeEnum;
  }

  /// <summary>A job the blank database proposes: one blank and the restorations it takes.</summary>
  public class SiManagedAutoJobData
  {
    private readonly uint _blankID;
    private readonly List<string> _restorations;

    public SiManagedAutoJobData(uint blankID, List<string> restorations)
    {
      _blankID = blankID;
      _restorations = restorations;
    }

    public uint BlankID() => _blankID;

    public List<string> RestorationCollection() => _restorations;
  }

  public class SManagedCartridgeData
  {
    public string m_sCartridgeGUID;
    public string m_sLot;
    public float m_fFillLevel;
    public ValueType m_FirstUseDate;
    public ValueType m_ExpirationDate;
  }

  public enum SiEVatType { SiE_VatTypeVatPro }

  public class SManagedVatData
  {
    public string m_sVatGUID;
    public string m_sName;
    public SiEVatType m_eType;
    public uint m_uiMaterialID;
    public uint m_uiVersion;
    public float m_fFillLevel;
    public float m_fFoilFitness;
    public string m_sMaschineSerialNumber;
    public string m_sCreatedBy;
    public string m_sModifiedBy;
    public ValueType m_CreatedAt;
    public ValueType m_ModifiedAt;
    public SManagedCartridgeData m_Cartridge;
  }

  public enum SiEWashTankType { }

  public enum SiEWashTankPosition { SiE_WashTankPositionLeft }

  public class SManagedWashTankData
  {
    public string m_sWashTankGUID;
    public SiEWashTankType m_eType;
    public SiEWashTankPosition m_ePosition;
    public uint m_uiMaterialID;
    public float m_fFillLevel;
    public float m_fFitness;
    public string m_sMaschineSerialNumber;
    public string m_sCreatedBy;
    public string m_sModifiedBy;
    public ValueType m_CreatedAt;
    public ValueType m_ModifiedAt;
    public ValueType m_DateOfLastIpaChange;
  }

  public class SiCAMBlankDataBaseWrapper
  {
    /// <summary>The manufacturer that stands for "other": its blanks take a free color name.</summary>
    public const uint MiscManufacturerID = 0;

    private static SiCAMBlankDB DB => SiCCAMServerStandIn.BlankDB;

    public static uint GetMiscManufacturerID() => MiscManufacturerID;

    public List<SiSCAMManufacturer> GetManufacturerCollection(SiEDeviceGroupType deviceType, SiManagedRestorationData restoration)
    {
      HashSet<uint> manufacturers = new HashSet<uint>(Materials(deviceType, restoration).Select(material => material.ManufacturerID));
      return DB.Manufacturers.Where(manufacturer => manufacturers.Contains(manufacturer.ManufacturerID)).ToList();
    }

    public List<SiSCAMMaterial> GetMaterialCollection(SiEDeviceGroupType deviceType, SiManagedRestorationData restoration, uint manufacturerID) =>
      Materials(deviceType, restoration).Where(material => material.ManufacturerID == manufacturerID).ToList();

    public List<SiSCAMProcessingMode> GetBlankProcessingModeCollection(SiEDeviceGroupType deviceType, SiManagedRestorationData restoration, uint materialID) =>
      Materials(deviceType, restoration).Any(material => material.MaterialID == materialID) ? DB.ProcessingModes.Where(mode => mode.MaterialID == materialID).ToList() : new List<SiSCAMProcessingMode>();

    /// <summary>The material that processing the given one in this mode gives; the material itself when it has no such mode.</summary>
    public uint GetMaterialID(SiEDeviceGroupType deviceType, SiEProcessingMode processingMode, uint materialID) =>
      DB.ProcessingModes.FirstOrDefault(mode => mode.MaterialID == materialID && mode.ProcessingMode == processingMode)?.FinalMaterialID ?? materialID;

    public List<SiSCAMBlank> GetBlankCollection(SiEDeviceGroupType deviceType, SiManagedRestorationData restoration, uint materialID) =>
      Materials(deviceType, restoration).Any(material => material.MaterialID == materialID) ? DB.Blanks.Where(blank => blank.MaterialID == materialID).ToList() : new List<SiSCAMBlank>();

    public List<SiSCAMColor> GetBlankColorCollection(uint blankID) => DB.Colors.Where(color => color.BlankID == blankID).ToList();

    public bool IsBlankAvailable(SiEDeviceGroupType deviceType, uint blankID)
    {
      SiSCAMBlank blank = DB.Blanks.FirstOrDefault(b => b.BlankID == blankID);
      return blank != null && Materials(deviceType, null).Any(material => material.MaterialID == blank.MaterialID);
    }

    public bool HasDiscShape(uint blankID) => DB.Blanks.FirstOrDefault(b => b.BlankID == blankID)?.IsRonde ?? false;

    public bool IsBlowFactorEnabled(uint materialID) => Material(materialID)?.IsBlowFactorEnabled ?? false;

    public float GetDefaultBlowFactor(uint materialID) => Material(materialID)?.DefaultBlowFactor ?? 1.0f;

    public bool GetMaterialDescription(uint materialID, out string name, out uint materialClassGroupColorRGB, out uint manufacturerID, out string manufacturer, out bool nonInterfaceColor, out bool coloringMaterial)
    {
      SiSCAMMaterial material = Material(materialID);
      name = material?.MaterialName;
      materialClassGroupColorRGB = material?.MaterialClassGroupColorRGB ?? 0;
      manufacturerID = material?.ManufacturerID ?? 0;
      uint id = manufacturerID;
      manufacturer = DB.Manufacturers.FirstOrDefault(m => m.ManufacturerID == id)?.ManufacturerName;
      nonInterfaceColor = false;
      coloringMaterial = false;
      return material != null;
    }

    public bool GetBlankDescription(uint blankID, out string name, out uint materialID, out uint manufacturerID, out string manufacturer, out string materialName, out uint materialClassGroupColorRGB)
    {
      SiSCAMBlank blank = DB.Blanks.FirstOrDefault(b => b.BlankID == blankID);
      name = blank?.BlankName;
      materialID = blank?.MaterialID ?? 0;
      bool found = GetMaterialDescription(materialID, out materialName, out materialClassGroupColorRGB, out manufacturerID, out manufacturer, out _, out _);
      return blank != null && found;
    }

    /// <summary>The blank's name and size as its label shows them.</summary>
    public bool GetBlankDescription(uint blankID, out string customName, out uint width, out string lensName, out uint housingSize, out uint height, out string descriptionLetter)
    {
      SiSCAMBlank blank = DB.Blanks.FirstOrDefault(b => b.BlankID == blankID);
      customName = blank?.BlankName;
      width = blank?.Width ?? 0;
      lensName = blank?.LensName;
      housingSize = blank?.HousingSize ?? 0;
      height = blank?.Height ?? 0;
      descriptionLetter = blank?.DescriptionLetter;
      return blank != null;
    }

    public List<SiSCAMMaterialClass> GetMaterialClassCollection(List<SiEDeviceGroupType> deviceTypes) =>
      DB.MaterialClasses.Where(materialClass => deviceTypes.Contains(materialClass.DeviceType)).ToList();

    /// <summary>Unsuitable when the restoration is invalid or no material of it is made on the machine, else ok.</summary>
    public SiEEvaluationState EvaluateRestoration(SiManagedRestorationData restoration, SiEDeviceGroupType restorationDeviceType, bool isValid, SiEDeviceGroupType deviceType)
    {
      if (!isValid)
        return SiEEvaluationState.eUnsuitable;
      if (!Materials(deviceType, null).Any(material => material.MaterialID == restoration.m_uiMaterialID))
        return DB.Materials.Any(material => material.MaterialID == restoration.m_uiMaterialID) ? SiEEvaluationState.eOtherMachineRequired : SiEEvaluationState.eUnsuitable;
      return Materials(deviceType, restoration).Any() ? SiEEvaluationState.eOk : SiEEvaluationState.eIndicationUnsuitable;
    }

    /// <summary>One job per blank of the restorations' material on the machine: restorations of one material share the first blank of it.</summary>
    public List<SiManagedAutoJobData> CreateAutoJobDataCollection(List<SiManagedRestorationData> restorations, SiEDeviceGroupType deviceType)
    {
      List<SiManagedAutoJobData> jobs = new List<SiManagedAutoJobData>();
      foreach (IGrouping<uint, SiManagedRestorationData> material in restorations.GroupBy(restoration => restoration.m_uiMaterialID))
      {
        SiSCAMBlank blank = GetBlankCollection(deviceType, material.First(), material.Key).FirstOrDefault();
        if (blank != null)
          jobs.Add(new SiManagedAutoJobData(blank.BlankID, material.Select(restoration => restoration.m_sGUID).ToList()));
      }
      return jobs;
    }

    private static SiSCAMMaterial Material(uint materialID) => DB.Materials.FirstOrDefault(material => material.MaterialID == materialID);

    /// <summary>The materials made on the machine type that suit the restoration (all of them without one).</summary>
    private static IEnumerable<SiSCAMMaterial> Materials(SiEDeviceGroupType deviceType, SiManagedRestorationData restoration) =>
      DB.Materials.Where(material => material.DeviceType == deviceType &&
        (restoration == null || material.Indications.Count == 0 || material.Indications.Contains(restoration.m_iIndicationTypeEnum)));
  }

  /// <summary>The records the blank database keeps.</summary>
  public class SiCAMBlankDB
  {
    public List<SiSCAMManufacturer> Manufacturers { get; } = new List<SiSCAMManufacturer>();
    public List<SiSCAMMaterial> Materials { get; } = new List<SiSCAMMaterial>();
    public List<SiSCAMProcessingMode> ProcessingModes { get; } = new List<SiSCAMProcessingMode>();
    public List<SiSCAMBlank> Blanks { get; } = new List<SiSCAMBlank>();
    public List<SiSCAMColor> Colors { get; } = new List<SiSCAMColor>();
    public List<SiSCAMMaterialClass> MaterialClasses { get; } = new List<SiSCAMMaterialClass>();
  }
}

namespace SiCAMManagedApiParameter
{
  /// <summary>The CAM parameters, read from those the CAM server stand-in keeps; a parameter not set is off.</summary>
  public static class SiCAMParameterWrapper
  {
    public static bool IsMCXL2Enabled() => Get("MCXL2Enabled");

    public static bool EnableExportButton() => Get("EnableExportButton");

    public static bool HideItemsForOtherActiveJobs() => Get("HideItemsForOtherActiveJobs");

    public static bool Is3DPrinterEnabled() => Get("3DPrinterEnabled");

    private static bool Get(string name)
    {
      lock (SiCCAMServerStandIn.Parameters)
        return SiCCAMServerStandIn.Parameters.TryGetValue(name, out bool value) && value;
    }
  }
}
