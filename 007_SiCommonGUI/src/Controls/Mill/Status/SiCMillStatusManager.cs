namespace SiCommonGUI.Controls.Mill.Status
{
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;
  using VelleVan.Consts;

  /// <summary>
  /// Singleton that keeps the state of the mills: the device list the core sends, which mill
  /// works on which restoration, the milling progress of the restorations whose progress is
  /// shown, and the bar codes entered per restoration until they are sent.
  /// </summary>
  public class SiCMillStatusManager
  {
    private static SiCMillStatusManager _instance;
    private readonly List<RestorationMill> _restorationMills = new List<RestorationMill>();
    private readonly HashSet<string> _visibleProgress = new HashSet<string>();
    private readonly Dictionary<string, string> _restaurationBarcodes = new Dictionary<string, string>();

    public static SiCMillStatusManager Instance
    {
      get { return _instance ?? (_instance = new SiCMillStatusManager()); }
    }

    public SiCMillDeviceModelCollection Devices { get; } = new SiCMillDeviceModelCollection();

    /// <summary>
    /// Milling progress by restoration ID.
    /// </summary>
    public ProgressDictionary ProgressParamses { get; } = new ProgressDictionary();

    public void UpdateDeviceList(List<SiSDeviceInfo> deviceList)
    {
      Devices.Items.Clear();
      foreach (SiSDeviceInfo info in deviceList ?? new List<SiSDeviceInfo>())
      {
        Devices.Items.Add(new SiCMillDeviceModel
        {
          SerialNumber = info.uiSerialNumber,
          DeviceName = info.sName,
          Interface = info.sInterface,
          DeviceType = info.eDeviceType,
          DeviceStatus = info.eStatus,
          DeviceStatusIcon = info.eStatusIcon,
          InfoText = info.sInfoText
        });
      }
    }

    public SiEDeviceType GetDeviceType(uint serialNumber)
    {
      SiCMillDeviceModel device = Devices.GetDevice(serialNumber);
      return device != null ? device.DeviceType : default(SiEDeviceType);
    }

    /// <summary>
    /// The serial number of the mill that works on the restoration, or an empty string.
    /// </summary>
    public string GetSerialNumberFromRestorationId(string restorationId)
    {
      RestorationMill mill = _restorationMills.LastOrDefault(r => r.RestorationID == restorationId);
      return mill != null ? mill.SerialNumber.ToString() : string.Empty;
    }

    public void SetProgressVisibilityOnRestorationElement(string restorationId, bool isVisible)
    {
      if (isVisible)
      {
        _visibleProgress.Add(restorationId);
      }
      else
      {
        _visibleProgress.Remove(restorationId);
        ProgressParamses.Remove(restorationId);
      }
    }

    public void UpdateRestaurationBarcodeDictionary(string restorationId, string barcode)
    {
      _restaurationBarcodes[restorationId] = barcode;
    }

    public void RemoveFromRestaurationBarcodeDictionary(string restorationId)
    {
      _restaurationBarcodes.Remove(restorationId);
    }

    public string GetValueFromRestaurationBarcodeDictionary(string restorationId)
    {
      string barcode;
      return _restaurationBarcodes.TryGetValue(restorationId, out barcode) ? barcode : string.Empty;
    }

    /// <summary>
    /// Takes the progress a mill control shows for the restoration of its info: the mill named
    /// in the info's key is kept as the one that works on the restoration, and the progress is
    /// kept while the restoration's progress is shown.
    /// </summary>
    public void UpdateProgress(SiSNewMillInfoParams millInfo, SiSNewMillUpdateProgressParams progress)
    {
      uint serialNumber;
      if (string.IsNullOrEmpty(millInfo.sRestorationID) || !uint.TryParse(millInfo.keyContext.GetTargetID(), out serialNumber))
      {
        return;
      }
      _restorationMills.RemoveAll(r => r.RestorationID == millInfo.sRestorationID);
      _restorationMills.Add(new RestorationMill(millInfo.sRestorationID, serialNumber));
      if (_visibleProgress.Contains(millInfo.sRestorationID))
      {
        ProgressParamses.Set(millInfo.sRestorationID, progress);
      }
    }

    /// <summary>
    /// Progress by restoration ID that reports each change as a reset.
    /// </summary>
    public class ProgressDictionary : Dictionary<string, SiSNewMillUpdateProgressParams>, INotifyCollectionChanged
    {
      public event NotifyCollectionChangedEventHandler CollectionChanged;

      internal void Set(string restorationId, SiSNewMillUpdateProgressParams progress)
      {
        this[restorationId] = progress;
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
      }

      internal new void Remove(string restorationId)
      {
        if (base.Remove(restorationId))
        {
          CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
      }
    }
  }
}
