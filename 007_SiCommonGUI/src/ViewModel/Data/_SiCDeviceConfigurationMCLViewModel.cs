using System;
using System.Collections.Generic;
using System.ComponentModel;

using FenraNo.Base;
using VelleVan.Consts;

using NLog;

namespace SiCommonGUI.ViewModel.Data {

	using Consts;

	/// <summary>
	/// ViewModel for model class SiSDeviceConfigurationMCL
	/// </summary>
	[SiGeneratedClass("SiCommonGUI.CodeGen GenerateBinding 5.1", SiBindSupportMode.RootElement)]
	public abstract class _SiCDeviceConfigurationMCLViewModel : SiCGeneratedDataViewModelsListBase<SiSDeviceConfigurationMCL> {

		#region fields

		private string _description;
		private List<SiSComPortDescItem> _comPortsList;
		private List<SiSBaudRateDescItem> _baudRatesList;
		private bool _isGearhead;
		private bool _isLargeWatertank;
		private bool _isScanner;
		private SiEDeviceType _mCLType;
		private string _serialNumber;
		private SiEDeviceStatusIcon _statusIcon;
		private SiEDeviceStatus _deviceStatus;
		private string _infoText;

		#endregion fields

		#region properties

		/// <summary>
		/// Device description.
		/// </summary>
		public virtual string Description {
			get { return _description; }
			// Plain value comparison: assigning the same string again raises no notification.
			set { if(this._description != value) { this._description = value; this.OnPropertyChanged("Description"); } }
		}
		
		/// <summary>
		/// List of COM ports.
		/// </summary>
		public virtual List<SiSComPortDescItem> ComPortsList {
			get { return _comPortsList; }
			// Reference comparison: only a new list instance notifies bound views.
			set { if(_comPortsList != value) { _comPortsList = value; this.OnPropertyChanged("ComPortsList"); } }
		}
		
		/// <summary>
		/// List of baud rates.
		/// </summary>
		public virtual List<SiSBaudRateDescItem> BaudRatesList {
			get { return _baudRatesList; }
			set { if(_baudRatesList != value) { _baudRatesList = value; this.OnPropertyChanged("BaudRatesList"); } }
		}
		
		/// <summary>
		/// Flag that decides if gear-head mode is supported.
		/// </summary>
		public virtual bool IsGearhead {
			get { return _isGearhead; }
			set { if(this._isGearhead != value) { this._isGearhead = value; this.OnPropertyChanged("IsGearhead"); } }
		}
		
		/// <summary>
		/// Flag that decides if large water-tank is supported.
		/// </summary>
		public virtual bool IsLargeWatertank {
			get { return _isLargeWatertank; }
			set { if(this._isLargeWatertank != value) { this._isLargeWatertank = value; this.OnPropertyChanged("IsLargeWatertank"); } }
		}
		
		/// <summary>
		/// Flag that decides if scanner is supported.
		/// </summary>
		public virtual bool IsScanner {
			get { return _isScanner; }
			set { if(this._isScanner != value) { this._isScanner = value; this.OnPropertyChanged("IsScanner"); } }
		}
		
		/// <summary>
		/// Type of device.
		/// </summary>
		public virtual SiEDeviceType MCLType {
			get { return _mCLType; }
			set { if(this._mCLType != value) { this._mCLType = value; this.OnPropertyChanged("MCLType"); } }
		}
		
		/// <summary>
		/// Device serial number.
		/// </summary>
		public virtual string SerialNumber {
			get { return _serialNumber; }
			set { if(this._serialNumber != value) { this._serialNumber = value; this.OnPropertyChanged("SerialNumber"); } }
		}
		
		/// <summary>
		/// Device status icon.
		/// </summary>
		public virtual SiEDeviceStatusIcon StatusIcon {
			get { return _statusIcon; }
			set { if(this._statusIcon != value) { this._statusIcon = value; this.OnPropertyChanged("StatusIcon"); } }
		}
		
		/// <summary>
		/// Device status flag.
		/// </summary>
		public virtual SiEDeviceStatus DeviceStatus {
			get { return _deviceStatus; }
			set { if(this._deviceStatus != value) { this._deviceStatus = value; this.OnPropertyChanged("DeviceStatus"); } }
		}
		
		/// <summary>
		/// Info text displayed on device's screen.
		/// </summary>
		public virtual string InfoText {
			get { return _infoText; }
			set { if(this._infoText != value) { this._infoText = value; this.OnPropertyChanged("InfoText"); } }
		}

		#endregion properties

		#region overrides

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		protected virtual void Initialize() {
		}

		/// <summary>
		/// Update the data in this instance with the data in the given config object.
		/// This overload overrides the <see cref="OnUpdate"/> method defined in the
		/// <see cref="SiCModelBasedViewModel{T}"/> base class. While inside this method
		/// the <see cref="SiCModelBasedViewModel{T}.IsUpdateFromModel"/> support property
		/// is set to true. It is set back to false when all data was updated.
		/// </summary>
		/// <param name="updateInfo">The instance to merge with.</param>
		protected override void OnUpdate(SiSDeviceConfigurationMCL updateInfo) {
			// Update(...) will determine which members of data to ignore.
			// Either updateInfo is fully used or in ignore mode a new instance is returned.
			// In ignore mode the  source may therefore be null.

			if(updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription)) {
				Description = updateInfo.m_sDescription;
			}
			// Both lists are always replaced, so a null list in the source clears the current one.
			ComPortsList = updateInfo.m_ComPortsList;
			BaudRatesList = updateInfo.m_BaudRatesList;
			// Nullable flags are applied only when set; null keeps the current value.
			if(updateInfo.m_isGearhead != null) {
				IsGearhead = updateInfo.m_isGearhead.Value;
			}
			if(updateInfo.m_isLargeWatertank != null) {
				IsLargeWatertank = updateInfo.m_isLargeWatertank.Value;
			}
			if(updateInfo.m_isScanner != null) {
				IsScanner = updateInfo.m_isScanner.Value;
			}
			// None acts as "not provided": a source with None never resets MCLType, so this
			// property cannot be cleared back to None through an update.
			if(updateInfo.m_eMCLType != SiEDeviceType.None) {
				MCLType = updateInfo.m_eMCLType;
			}
			if(updateInfo.m_sSerialNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sSerialNumber)) {
				SerialNumber = updateInfo.m_sSerialNumber;
			}
			// Same rule as MCLType: None leaves the current icon, and the status below follows it
			// too.
			if(updateInfo.m_eStatusIcon != SiEDeviceStatusIcon.None) {
				StatusIcon = updateInfo.m_eStatusIcon;
			}
			if(updateInfo.m_eDeviceStatus != SiEDeviceStatus.None) {
				DeviceStatus = updateInfo.m_eDeviceStatus;
			}
			// Applied only when present and not the ignore marker, so an update without text keeps
			// the last info text shown.
			if(updateInfo.m_sInfoText != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sInfoText)) {
				InfoText = updateInfo.m_sInfoText;
			}

			// base class
			base.OnUpdate(updateInfo);
		}

		#endregion overrides
	}
}
