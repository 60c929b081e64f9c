/*
 * Wraps a device info record, keyed by serial number, as a side-panel radio-button entry. The icon
 * and flat geometry are resource lookups built from the device type, and the overlay is mapped
 * from the status icon. The tooltip shows a disabled-reason text for a disabled entry, and
 * otherwise the description with a status text. Update merges only the fields the incoming record
 * sets (non-null, non-ignore strings and non-Notset enums) and notifies the properties derived
 * from them. FillResponseData reports the serial number, the device type and the selection status.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.CustomControls;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public class SiCDeviceInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSDeviceInfo>
  {
    public override SiESelectionTargetKind SelectionTargetKind
    {
      get { return SiESelectionTargetKind.Device; }
    }

    public override System.Windows.Media.ImageSource Icon
    {
      get { return SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", ItemInfo.eDeviceType); }
    }

    public override System.Windows.Media.Geometry IconGeometry
    {
      // A device type value named T yields the geometry key "FLAT_SidePanel_T".
      get { return SiCSidePanelHelper.GetApplicationGeometryResource(string.Format("FLAT_SidePanel_{0}", ItemInfo.eDeviceType)); }
    }

    public override object IconOverlay
    {
      get
      {
        // Status icons without a case, Notset included, fall through to no overlay.
        switch (ItemInfo.eStatusIcon)
        {
          case SiEDeviceStatusIcon.DEN:
            return SiEAddOn.WarningSign;
          case SiEDeviceStatusIcon.CAPL:
            return SiEAddOn.Cross;
          case SiEDeviceStatusIcon.DEV:
            return SiEAddOn.Plus;
          case SiEDeviceStatusIcon.DENM:
            return SiEAddOn.Letter;
          case SiEDeviceStatusIcon.SST:
            return SiEAddOn.Action1;
          case SiEDeviceStatusIcon.SFM:
            return SiEAddOn.Action2;
          case SiEDeviceStatusIcon.ECH:
            return SiEAddOn.StatusSyncToCloudError;
          case SiEDeviceStatusIcon.SDN:
            return SiEAddOn.ConnectionSyncToServiceCentral;
        }

        return SiEAddOn.Nothing;
      }
    }

    public override string ToolTip
    {
      get
      {
        //if disabled then show the matching tooltip
        if(!IsEnabled && ItemInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.NoReasonGiven && ItemInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.Notset)
        {
          return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.m_eDisabledToolTip);
        }
        else
        {
          // find and return the device status
          if (!HasDeviceStatus)
          {
            return Description;
          }
          // The marker is passed as the lookup fallback, and a result equal to it is treated as
          // missing resource text.
          string defaultText = "[...]";
          string statusText = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eStatus, defaultText);
          // if no resource text found, append info
          if (defaultText.Equals(statusText))
          {
            NLog.LogManager.GetCurrentClassLogger().Debug("no resource text for status " + ItemInfo.eStatus.ToString());
            return Description + " (no resource text for status " + ItemInfo.eStatus.ToString() + ")";
          }

          // ok:
          return Description + " (" + statusText + ")";
        }
      }
    }

    public override bool IsToolTipAvailable
    {
      get { return HasDeviceStatus; }
    }

    public bool HasDeviceStatus
    {
      // The tooltip is available only for statuses that have text to show, i.e. anything except
      // Notset and JustPluggedIn.
      get { return (!ItemInfo.eStatus.Equals(SiEDeviceStatus.Notset)) && (!ItemInfo.eStatus.Equals(SiEDeviceStatus.JustPluggedIn)); }
    }

    public string DeviceStatus
    {
      get { return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eStatus); }
    }

    public string DeviceIP
    {
      get { return ItemInfo.sDeviceIP; }
      // The setter is private; Update is the only caller here, and it goes through SetField with
      // "DeviceIP" as the property name.
      private set { SetField(ref ItemInfo.sDeviceIP, value, "DeviceIP"); }
    }

    public SiCDeviceInfoAdapterViewModel(SiSDeviceInfo itemInfo) 
      : base(itemInfo, (item => { return item.sName; }), null)
    {
    }

    protected override object GetIdentifier(SiSDeviceInfo info)
    {
      // Device entries are matched by serial number.
      return info.uiSerialNumber;
    }

    /// <summary>
    /// Creates a new SiCSidePanelItemViewModel
    /// </summary>
    /// <returns>the new SiCSidePanelItemViewModel</returns>
    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      return new SiCRadioButtonViewModel(this);
    }

    public override void Update(SiSDeviceInfo updateInfo)
    {
      base.Update(updateInfo);

      if (updateInfo.sName != null && !SiSStringTemplates.IsIgnore(updateInfo.sName))
      {
        // The description lambda reads sName, so Description is notified, and ToolTip is notified
        // because it embeds Description.
        SetField(ref ItemInfo.sName, updateInfo.sName, "Description");
        OnPropertyChanged("ToolTip");
      }

      if (updateInfo.eStatusIcon != SiEDeviceStatusIcon.Notset)
      {
        // SetField is given "Update" as the name here, so the properties that actually depend on
        // the field are notified explicitly on the next lines.
        SetField(ref ItemInfo.eStatusIcon, updateInfo.eStatusIcon, "Update");
        OnPropertyChanged("IconOverlay");
      }

      if (updateInfo.eStatus != SiEDeviceStatus.Notset)
      {
        SetField(ref ItemInfo.eStatus, updateInfo.eStatus, "Update");
        OnPropertyChanged("ToolTip");
        OnPropertyChanged("IsToolTipAvailable");
        OnPropertyChanged("DeviceStatus");
      }

      if (updateInfo.sDeviceIP != null && !SiSStringTemplates.IsIgnore(updateInfo.sDeviceIP))
      {
        DeviceIP = updateInfo.sDeviceIP;
      }

      // Only a set disabled reason is copied, and both tooltip properties are notified because
      // ToolTip reads it.
      if (updateInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.Notset)
      {
        SetField(ref ItemInfo.m_eDisabledToolTip, updateInfo.m_eDisabledToolTip, "Update");
        OnPropertyChanged("ToolTip");
        OnPropertyChanged("IsToolTipAvailable");
      }
    }

    /// <summary>
    /// Fills the given response-data with values according to the
    /// adapter's selection.
    /// </summary>
    /// <param name="responseData">The data that needs to be filled</param>
    /// <param name="newSelectionStatus">value from the Checkbox</param>
    /// <param name="newRangeInfo">range info, not used in this VM</param>
    public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
    {
      // When the device type is Notset, the response's device type field keeps whatever value it
      // already had.
      responseData.m_uiMillDeviceSerialNo = ItemInfo.uiSerialNumber;
      // Default type - mandatory for ipad to identify the cut back position:
      if (ItemInfo.eDeviceType != SiEDeviceType.Notset)
        responseData.m_eConfigDeviceType = ItemInfo.eDeviceType;
      // The selection status goes on the response itself and not on a nested record.
      responseData.isSelected = newSelectionStatus;
    }
  }
}
