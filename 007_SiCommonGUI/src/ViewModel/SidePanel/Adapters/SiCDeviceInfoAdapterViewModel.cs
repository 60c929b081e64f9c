/*
 * Adapts one SiSDeviceInfo record for the side panel. It picks the icon, status overlay and
 * tooltip from the record's fields, chooses which item view model shows the device, merges partial
 * updates into the stored record and writes the device into a selection response. Resource lookups
 * go through SiCSidePanelHelper with a {0} pattern plus the device type or a status enum value.
 * After construction the record changes only through Update, including its use of the private
 * DeviceIP setter. Update raises a change notification for each derived property whose input it
 * touched, so bindings on IconOverlay, ToolTip, IsToolTipAvailable and DeviceStatus refresh.
 */
using System;
using System.Windows.Media;
using VelleVan.Consts;
using FenraNo.CustomControls;
using SiCommonGUI.Managers;
using SiCommonGUI.Utilities;
using NLog;
using static FenraNo.Manager.SiCLanguageManager;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCDeviceInfoAdapterViewModel :
        SiCListItemInfoAdapterViewModel<SiSDeviceInfo>
    {
        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.MANUFACTURING_DEVICE;

        public override ImageSource Icon
        {
            get
            {
                // The helper receives a {0} pattern and the device type, the same pattern style
                // the string lookups below use with enum values.
                return SiCSidePanelHelper.GetApplicationImageResource(@"IDI_{0}32", ItemInfo.eDeviceType);
            }
        }
        public override Geometry IconGeometry
        {
            get => SiCSidePanelHelper.GetApplicationGeometryResource($@"FLAT_SidePanel_{ItemInfo.eDeviceType}");
        }

        public override object IconOverlay
        {
            get 
            {
                // Starts at NO_ADD_ON, so any status icon value without a case below, such as
                // VALUE_NOT_AVAIL, shows no overlay.
                SiEAddOn addOn = SiEAddOn.NO_ADD_ON;
                switch (ItemInfo.eStatusIcon)
                {
                    case SiEDeviceStatusIcon.eRED_WARNING:
                        {
                            addOn = SiEAddOn.OVERLAY_EXCLAMATION_MARK_RED;
                            break;
                        }
                    case SiEDeviceStatusIcon.eGREEN_OK:
                        {
                            addOn = SiEAddOn.DISPLAY_GREEN;
                            break;
                        }
                    case SiEDeviceStatusIcon.eDEVICE_IDLE:
                        {
                            addOn = SiEAddOn.POINT_GREEN;
                            break;
                        }
                    case SiEDeviceStatusIcon.eDEVICE_BUSY:
                        {
                            addOn = SiEAddOn.LOAD;
                            break;
                        }
                    case SiEDeviceStatusIcon.eDEVICE_OFFLINE:
                        {
                            addOn = SiEAddOn.OFFLINE;
                            break;
                        }
                    case SiEDeviceStatusIcon.eDEVICE_ADDITIONAL1:
                        {
                            addOn = SiEAddOn.ADD_ON1;
                            break;
                        }
                    case SiEDeviceStatusIcon.eDEVICE_ADDITIONAL2:
                        {
                            addOn = SiEAddOn.ADD_ON2;
                            break;
                        }
                    case SiEDeviceStatusIcon.eDEVICE_ADDITIONAL3:
                        {
                    addOn = SiEAddOn.OVERLAY_EXCLAMATION_MARK_YELLOW;
                            break;
                        }
                    default:
                        break;
                }

                return addOn;
            }
        }

        public override object ToolTip
        {
            get
            {
                // A disabled device gets its own explanation text only when m_eDisabledToolTip
                // holds a specific reason; NONE and INVALID_SERIAL_NUMBER fall through to the
                // status-based text below.
                if(!this.IsEnabled && ItemInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.INVALID_SERIAL_NUMBER && ItemInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.NONE)
                {
                    // An interpolated verbatim string with doubled braces yields the literal
                    // pattern IDS_{0}, which is passed to the helper together with the
                    // disabled-reason value.
                    return SiCSidePanelHelper.GetApplicationStringResource($@"IDS_{{0}}", ItemInfo.m_eDisabledToolTip);
                }
                // Without a reportable status (see HasDeviceStatus), the tooltip is just the
                // description.
                if(!this.HasDeviceStatus)
                {
                    return this.Description;
                }

                // Passed as the fallback to the lookup, so a missing resource is detected by
                // comparing the result with this same text.
                string unknownText = "[...]";
                string tsStatusText = SiCSidePanelHelper.GetApplicationStringResource($@"IDS_{{0}}", ItemInfo.eStatus, unknownText);

                // On a miss the gap is logged at debug level and the raw enum name is shown
                // instead, giving Description followed by (no resource text for status X) for a
                // status X.
                if(unknownText.Equals(tsStatusText))
                {
                    LogManager.GetCurrentClassLogger().Debug("no resource text for status " + ItemInfo.eStatus.ToString());
                    return this.Description + " (no resource text for status " + ItemInfo.eStatus.ToString() + ")";
                }

                return this.Description + " (" + tsStatusText + ")";
            }
        }

        /// <summary>
        /// Depends only on HasDeviceStatus, so it is false for eOK and VALUE_NOT_AVAIL even when
        /// ToolTip would return disabled-reason text.
        /// </summary>
        public override bool IsToolTipAvailable 
        {
            get
            {
                return HasDeviceStatus; 
            }
        }
       
        public bool HasDeviceStatus
        {
            get
            {
                // eOK and VALUE_NOT_AVAIL both count as nothing to report; every other status
                // value makes this true.
                return !ItemInfo.eStatus.Equals(SiEDeviceStatus.VALUE_NOT_AVAIL) && !ItemInfo.eStatus.Equals(SiEDeviceStatus.eOK);               
            }
        }

        public string DeviceStatus
        {
            get
            {
                // Same IDS_{0} lookup as ToolTip, but without the [...] fallback or the
                // description prefix.
                return SiCSidePanelHelper.GetApplicationStringResource($@"IDS_{{0}}", ItemInfo.eStatus);
            }
        }

        public string DeviceIP
        {
            get => ItemInfo.sDeviceIP;
            // Private: only Update writes it, going through SetField like the other fields Update
            // writes.
            private set => this.SetField(ref ItemInfo.sDeviceIP, value);
        }
        public SiCDeviceInfoAdapterViewModel(SiSDeviceInfo itemInfo) :
            base(itemInfo, item => { return item.sName; })
        {
        }

        #region implementation
        protected override object GetIdentifier(SiSDeviceInfo info)
        {
            // The serial number, not the name, is the identifier, so a rename through Update does
            // not change it.
            return info.uiSerialNumber;
        }

        public override Items.SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // A configuration switch chooses the item view model: the status variant when
            // ShowManufacturingDevicesAsStatusRadioButtons is set, the plain radio button
            // otherwise.
            if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.ShowManufacturingDevicesAsStatusRadioButtons)
            {
                return new SiCRadioButtonWithStatusViewModel(this);
            }
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSDeviceInfo updateInfo)
        {
            // Each field below is copied only when the update carries a real value. Null or
            // ignore-template strings and VALUE_NOT_AVAIL enums leave the stored value as it was,
            // so partial updates are possible.
            base.Update(updateInfo);
            if (updateInfo.sName != null && !SiSStringTemplates.IsIgnore(updateInfo.sName))
            {
                // The name feeds Description, so Description is reported and ToolTip, which embeds
                // Description, is refreshed too.
                this.SetField(ref ItemInfo.sName, updateInfo.sName, nameof(this.Description));
                this.OnPropertyChanged(nameof(this.ToolTip));
            }

            if (updateInfo.eStatusIcon != SiEDeviceStatusIcon.VALUE_NOT_AVAIL)
            {
                this.SetField(ref ItemInfo.eStatusIcon, updateInfo.eStatusIcon);
                this.OnPropertyChanged(nameof(this.IconOverlay));
            }
            
            if (updateInfo.eStatus != SiEDeviceStatus.VALUE_NOT_AVAIL)
            {
                this.SetField(ref ItemInfo.eStatus, updateInfo.eStatus);
                // Status drives ToolTip, IsToolTipAvailable through HasDeviceStatus, and
                // DeviceStatus, so all three are refreshed.
                this.OnPropertyChanged(nameof(this.ToolTip));
                this.OnPropertyChanged(nameof(this.IsToolTipAvailable));
                this.OnPropertyChanged(nameof(this.DeviceStatus));
            }

            if (updateInfo.sDeviceIP != null && !SiSStringTemplates.IsIgnore(updateInfo.sDeviceIP))
            {
                DeviceIP = updateInfo.sDeviceIP;
            }

            // NONE is treated as no change, so an update cannot set the disabled reason back to
            // NONE.
            if(updateInfo.m_eDisabledToolTip != SiEDisabledDeviceToolTip.NONE)
            {
                this.SetField(ref ItemInfo.m_eDisabledToolTip, updateInfo.m_eDisabledToolTip);
                this.OnPropertyChanged(nameof(this.ToolTip));
                this.OnPropertyChanged(nameof(this.IsToolTipAvailable));
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // Serial number and selection state are always written; the device type is written
            // only when it is not NONE, otherwise the response keeps what it already held.
            responseData.m_uiMillDeviceSerialNo = ItemInfo.uiSerialNumber;
            if(ItemInfo.eDeviceType != SiEDeviceType.NONE)
                responseData.m_eConfigDeviceType  = ItemInfo.eDeviceType;
            responseData.isSelected = newSelectionStatus;
        }
        #endregion
    }
}
