// Stands in for the SiCAMManagedStructures namespace of the CAM server wrapper: the enums and records the CAM server hands out.
namespace SiCAMManagedStructures
{
  public enum SiEDeviceGroupType { eDeviceUndefined, eInLab, eMC, eMC_XL2, eMachine, ePC_P17, ePrinter, ePrintingDevice, eDMUMachine, eGenericMachines, None, Additive, HybridBlock, Mill, MillAndTurn, DeviceGroupTypeNone, DeviceGroupTypeBladeGrinder, DeviceGroupTypeBladeGrinder2, DeviceGroupTypeSpintopRider }

  public enum SiEProcessingMode { eGrinding, eShaping, ePrinting, SURVOL }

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
}
