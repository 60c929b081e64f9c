// Stands in for the SiCAMManagedStructures namespace of the CAM server wrapper: the enums and records the CAM server hands out.
using System.Collections.Generic;

namespace SiCAMManagedStructures
{
  public enum SiEDeviceGroupType { eDeviceUndefined = -1, eInLab, eMC, eMC_XL2, eMachine, ePC_P17, ePrinter, ePrintingDevice, eDMUMachine, eGenericMachines, None, Additive, HybridBlock, Mill, MillAndTurn, DeviceGroupTypeNone, DeviceGroupTypeBladeGrinder, DeviceGroupTypeBladeGrinder2, DeviceGroupTypeSpintopRider }

  public enum SiEProcessingMode { ProcessingModeNone, eGrinding, eShaping, ePrinting, SURVOL }

  public enum SiEEvaluationState { eOk, eNotActiveDC, eDeselectionNotAllowed, eUnsuitable, eIndicationUnsuitable, eOtherMachineRequired, eAlignmentOnOtherMachineRequired, eUnavailableInRegion }

  public enum SiEProductionState { eJobsToStack, eProcessingJobs, eCalculatingStackSuccess, eCalculatingStackFailed, eStackPreviewAvailable, eStackPrintingPreviewAvailable, eCompletedByMSR, eArchived, FINISHED, SURVOLFINISHED }

  public enum SiEOperation { ADD, UPDATE, CHANGE, REMOVE, FORCE_DOWN }

  /// <summary>One change the CAM server reports: what happened to the object with this GUID.</summary>
  public class SiSCAMNotification
  {
    public SiSCAMNotification(SiEOperation operation, string guid)
    {
      Operation = operation;
      GUID = guid;
    }

    public SiEOperation Operation { get; }
    public string GUID { get; }
  }

  public class SImplantData
  {
  }

  // The records of the blank database: what can be made of which material on which machine.
  public class SiSCAMManufacturer
  {
    public uint ManufacturerID { get; set; }
    public string ManufacturerName { get; set; }
  }

  public class SiSCAMMaterial
  {
    public uint MaterialID { get; set; }
    public uint ManufacturerID { get; set; }
    public string MaterialName { get; set; }
    public SiEDeviceGroupType DeviceType { get; set; }
    public uint MaterialClassGroupColorRGB { get; set; }
    public bool IsPrintingMaterial { get; set; }
    public bool IsBlowFactorEnabled { get; set; }
    public float DefaultBlowFactor { get; set; } = 1.0f;
    /// <summary>Indications (restoration types) the material suits; empty for all.</summary>
    public List<int> Indications { get; set; } = new List<int>();
  }

  /// <summary>A processing mode of a material, and the material that results from it.</summary>
  public class SiSCAMProcessingMode
  {
    public SiEProcessingMode ProcessingMode { get; set; }
    public uint MaterialID { get; set; }
    public uint FinalMaterialID { get; set; }
  }

  public class SiSCAMBlank
  {
    public uint BlankID { get; set; }
    public uint MaterialID { get; set; }
    public string BlankName { get; set; }
    /// <summary>True for a disc (ronde) blank.</summary>
    public bool IsRonde { get; set; }
    public uint Width { get; set; }
    public uint Height { get; set; }
    public uint HousingSize { get; set; }
    public string LensName { get; set; }
    public string DescriptionLetter { get; set; }
  }

  public class SiSCAMColor
  {
    public uint ColorID { get; set; }
    public uint BlankID { get; set; }
    public string ColorName { get; set; }
  }

  public class SiSCAMMaterialClass
  {
    public uint ColorRGBA { get; set; }
    public bool IsPrintingMaterial { get; set; }
    public SiEDeviceGroupType DeviceType { get; set; }
  }
}
