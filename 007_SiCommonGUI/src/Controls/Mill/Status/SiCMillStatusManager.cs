namespace SiCommonGUI.Controls.Mill.Status
{
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;
  using VelleVan;
  using VelleVan.Consts;

  /// <summary>
  /// Singleton that keeps the state of the mills: the device list the core sends, which mill
  /// works on which restoration, the milling progress of each restoration a mill works on, and
  /// the bar codes entered per restoration until they are sent.
  /// </summary>
  public class SiCMillStatusManager
  {
    private static SiCMillStatusManager _instance;
    private readonly List<RestorationMill> _restorationMills = new List<RestorationMill>();
    private readonly Dictionary<string, string> _restaurationBarcodes = new Dictionary<string, string>();

    private SiCMillStatusManager()
    {
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillShowMillInfoLevel3)).Register(new SiCAPIMessageHandler<SiSNewMillInfoParams>.MsgDelegate(OnMillInfo));
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillUpdateProgressLevel3)).Register(new SiCAPIMessageHandler<SiSNewMillUpdateProgressParams>.MsgDelegate(OnProgress));
    }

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
      if (!isVisible)
      {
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

    private void OnMillInfo(SiSNewMillInfoParams data)
    {
      // The info of a restoration names the mill that works on it in its key.
      uint serialNumber;
      if (data != null && !string.IsNullOrEmpty(data.sRestorationID) && data.keyContext != null && uint.TryParse(data.keyContext.GetTargetID(), out serialNumber))
      {
        _restorationMills.RemoveAll(r => r.RestorationID == data.sRestorationID);
        _restorationMills.Add(new RestorationMill(data.sRestorationID, serialNumber));
      }
    }

    private void OnProgress(SiSNewMillUpdateProgressParams data)
    {
      if (data == null || data.keyContext == null)
      {
        return;
      }
      foreach (RestorationMill mill in _restorationMills.Where(r => r.SerialNumber.ToString() == data.keyContext.GetTargetID()).ToList())
      {
        ProgressParamses.Set(mill.RestorationID, data);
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
