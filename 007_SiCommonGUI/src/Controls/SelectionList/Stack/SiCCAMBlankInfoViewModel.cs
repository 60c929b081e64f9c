/*
 * Wraps one SManagedCamBlankInfo record held in _blankInfo so a selection list can bind to it.
 * Each mirrored property reads or writes one field of that record and raises PropertyChanged only
 * when the new value differs from the stored one. Other flags, such as selection, enabling and
 * recommendation, live only in this object and are never written back to the record.
 * UpdateBlankInfo either replaces the record silently or first pushes each field through its
 * setter so only the changed ones notify. Equality, hashing and the material-filter methods are
 * all keyed on record fields, the blank GUID and the material values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SiCAMManagedStructures;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiManagedCAMServerWrapper;

namespace SiCommonGUI.Controls.SelectionList.Stack {
	#region Class SiCCAMBlankInfoViewModel
	public class SiCCAMBlankInfoViewModel : INotifyPropertyChanged, IEquatable<SiCCAMBlankInfoViewModel>, SiIMaterialClassFilterData {
		#region Public members copied from SiManagedCAMServerWrapper.SManagedCamBlankInfo

		/// <summary>
		/// Every mirrored property below works on this field, and UpdateBlankInfo is the only
		/// member other than the constructor that assigns it as a whole.
		/// </summary>
		private SManagedCamBlankInfo _blankInfo;
		public SManagedCamBlankInfo BlankInfo { get { return _blankInfo; } }

		/// <summary>
		/// Like the setters that follow, this one compares against the stored field first, so
		/// assigning the same value again raises no PropertyChanged.
		/// </summary>
		public uint BlankID {
			get { return _blankInfo.m_uiBlankID; }
			set {
				if (value != _blankInfo.m_uiBlankID) {
					_blankInfo.m_uiBlankID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlankID"));
				}
			}
		}
		public string BlankName {
			get { return _blankInfo.m_sBlankName; }
			set {
				if (value != _blankInfo.m_sBlankName) {
					_blankInfo.m_sBlankName = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlankName"));
				}
			}
		}
		public bool IsRonde {
			get { return _blankInfo.m_bIsRonde; }
			set {
				if (value != _blankInfo.m_bIsRonde) {
					_blankInfo.m_bIsRonde = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsRonde"));
				}
			}
		}
		public string DisplayName {
			get { return _blankInfo.m_sDisplayName; }
			set {
				if (value != _blankInfo.m_sDisplayName) {
					_blankInfo.m_sDisplayName = value;
					OnPropertyChanged(new PropertyChangedEventArgs("DisplayName"));
				}
			}
		}
		public string LOTNumber {
			get { return _blankInfo.m_sLOTNumber; }
			set {
				if (value != _blankInfo.m_sLOTNumber) {
					_blankInfo.m_sLOTNumber = value;
					OnPropertyChanged(new PropertyChangedEventArgs("LOTNumber"));
				}
			}
		}
		public string QRCodeID {
			get { return _blankInfo.m_sQRCodeID; }
			set {
				if (value != _blankInfo.m_sQRCodeID) {
					_blankInfo.m_sQRCodeID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("QRCodeID"));
				}
			}
		}
		public uint ManufacturerID {
			get { return _blankInfo.m_uiManufacturerID; }
			set {
				if (value != _blankInfo.m_uiManufacturerID) {
					_blankInfo.m_uiManufacturerID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("ManufacturerID"));
				}
			}
		}
		public string ManufacturerName {
			get { return _blankInfo.m_sManufacturerName; }
			set {
				if (value != _blankInfo.m_sManufacturerName) {
					_blankInfo.m_sManufacturerName = value;
					OnPropertyChanged(new PropertyChangedEventArgs("ManufacturerName"));
				}
			}
		}
		public uint MaterialID {
			get { return _blankInfo.m_uiMaterialID; }
			set {
				if (value != _blankInfo.m_uiMaterialID) {
					_blankInfo.m_uiMaterialID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("MaterialID"));
				}
			}
		}
		public string MaterialName {
			get { return _blankInfo.m_sMaterialName; }
			set {
				if (value != _blankInfo.m_sMaterialName) {
					_blankInfo.m_sMaterialName = value;
					OnPropertyChanged(new PropertyChangedEventArgs("MaterialName"));
				}
			}
		}
		/// <summary>
		/// The setter is private and no member of this class calls it, so IsValid changes only when
		/// UpdateBlankInfo replaces the whole record, and that raises no notification for it.
		/// </summary>
		public bool IsValid {
			get { return _blankInfo.m_bIsValid; }
			private set {
				if (value != _blankInfo.m_bIsValid) {
					_blankInfo.m_bIsValid = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsValid"));
				}
			}
		}
		public SiEProcessingMode ProcessingMode {
			get { return _blankInfo.m_eProcessingMode; }
			set {
				if (value != _blankInfo.m_eProcessingMode) {
					_blankInfo.m_eProcessingMode = value;
					OnPropertyChanged(new PropertyChangedEventArgs("ProcessingMode"));
				}
			}
		}
		public uint BlankColorID {
			get { return _blankInfo.m_uiBlankColorID; }
			set {
				if (value != _blankInfo.m_uiBlankColorID) {
					_blankInfo.m_uiBlankColorID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlankColorID"));
				}
			}
		}
		public string BlankColorName {
			get { return _blankInfo.m_sBlankColorName; }
			set {
				if (value != _blankInfo.m_sBlankColorName) {
					_blankInfo.m_sBlankColorName = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlankColorName"));
				}
			}
		}
		public uint MaterialClassGroupMPColorRGB {
			get { return _blankInfo.m_uiMaterialClassGroupMPColorRGB; }
			set {
				if (value != _blankInfo.m_uiMaterialClassGroupMPColorRGB) {
					_blankInfo.m_uiMaterialClassGroupMPColorRGB = value;
					OnPropertyChanged(new PropertyChangedEventArgs("MaterialClassGroupMPColorRGB"));
				}
			}
		}
		/// <summary>
		/// The comparison is exact: 1.0f versus 1.0000001f counts as a change, and a NaN value
		/// never equals the stored NaN, so assigning NaN raises PropertyChanged every time.
		/// </summary>
		public float BlowFactorX {
			get { return _blankInfo.m_fBlowFactorX; }
			set {
				if (value != _blankInfo.m_fBlowFactorX) {
					_blankInfo.m_fBlowFactorX = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorX"));
				}
			}
		}
		public float BlowFactorY {
			get { return _blankInfo.m_fBlowFactorY; }
			set {
				if (value != _blankInfo.m_fBlowFactorY) {
					_blankInfo.m_fBlowFactorY = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorY"));
				}
			}
		}
		public float BlowFactorZ {
			get { return _blankInfo.m_fBlowFactorZ; }
			set {
				if (value != _blankInfo.m_fBlowFactorZ) {
					_blankInfo.m_fBlowFactorZ = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorZ"));
				}
			}
		}
		public string BlowFactorBarcode {
			get { return _blankInfo.m_sBlowFactorBarcode; }
			set {
				if (value != _blankInfo.m_sBlowFactorBarcode) {
					_blankInfo.m_sBlowFactorBarcode = value;
					OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorBarcode"));
				}
			}
		}
		/// <summary>
		/// BlankGUID has no setter. It is the identity used by Equals and GetHashCode, and it
		/// changes only when UpdateBlankInfo swaps the record.
		/// </summary>
		public string BlankGUID {
			get { return _blankInfo.m_sBlankGUID; }
		}
		public string PreviewGUID {
			get { return _blankInfo.m_sPreviewGUID; }
			set {
				if (value != _blankInfo.m_sPreviewGUID) {
					_blankInfo.m_sPreviewGUID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("PreviewGUID"));
				}
			}
		}
		public string LegendGUID {
			get { return _blankInfo.m_sLegendGUID; }
			set {
				if (value != _blankInfo.m_sLegendGUID) {
					_blankInfo.m_sLegendGUID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("LegendGUID"));
				}
			}
		}
		public DateTime GeneratedAt {
			get { return _blankInfo.m_GeneratedAt; }
			set {
				// DateTime.Equals compares ticks, so two times that differ only in Kind count as
				// equal and raise no notification.
				if (!value.Equals(_blankInfo.m_GeneratedAt)) {
					_blankInfo.m_GeneratedAt = value;
					OnPropertyChanged(new PropertyChangedEventArgs("GeneratedAt"));
				}
			}
		}
		public SiEProductionState ProductionState {
			get { return _blankInfo.m_eProductionState; }
			set {
				if (value != _blankInfo.m_eProductionState) {
					_blankInfo.m_eProductionState = value;
					OnPropertyChanged(new PropertyChangedEventArgs("ProductionState"));
				}
			}
		}
		public SiEDeviceGroupType DeviceType {
			get { return _blankInfo.m_eDeviceType; }
			set {
				if (value != _blankInfo.m_eDeviceType) {
					_blankInfo.m_eDeviceType = value;
					OnPropertyChanged(new PropertyChangedEventArgs("DeviceType"));
				}
			}
		}
		public bool HasBeenMachined {
			get { return _blankInfo.m_bHasBeenMachined; }
			set {
				if (value != _blankInfo.m_bHasBeenMachined) {
					_blankInfo.m_bHasBeenMachined = value;
					OnPropertyChanged(new PropertyChangedEventArgs("HasBeenMachined"));
				}
			}
		}

		#endregion

		#region Additional public members accessible from the user interface

		/// <summary>
		/// Starts as EBlockAttributeFlags.Fitting rather than the enum's default value, and it is
		/// kept outside the wrapped record.
		/// </summary>
		private EBlockAttributeFlags _fitting = EBlockAttributeFlags.Fitting;
		public EBlockAttributeFlags Fitting {
			get { return _fitting; }
			set {
				if (value != _fitting) {
					_fitting = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Fitting"));
				}
			}
		}

		/// <summary>
		/// The UI-only state from here on belongs to this view model, so UpdateBlankInfo leaves it
		/// untouched when the record is replaced.
		/// </summary>
		private bool _isEnabled = true;
		public bool IsEnabled {
			get { return _isEnabled; }
			set {
				if (value != _isEnabled) {
					_isEnabled = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsEnabled"));
				}
			}
		}

		private bool _isSelected;
		public bool IsSelected {
			get { return _isSelected; }
			set {
				if (value != _isSelected) {
					_isSelected = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
				}
			}
		}

		/// <summary>
		/// Unlike its neighbours, this setter stores the value without raising PropertyChanged, so
		/// listeners learn of a change only when they read the property again.
		/// </summary>
		private bool _isRecommended;
		public bool IsRecommended {
			get { return _isRecommended; }
			set {
				if (value != _isRecommended) {
					_isRecommended = value;
				}
			}
		}

		private bool _isFirstRecommended;
		public bool IsFirstRecommended {
			get { return _isFirstRecommended; }
			set {
				if (value != _isFirstRecommended) {
					_isFirstRecommended = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsFirstRecommended"));
				}
			}
		}

		private bool _isLastRecommended;
		public bool IsLastRecommended {
			get { return _isLastRecommended; }
			set {
				if (value != _isLastRecommended) {
					_isLastRecommended = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsLastRecommended"));
				}
			}
		}

		/// <summary>
		/// Defaults to true. Like IsRecommended and IsUsedInAnotherJob, its setter raises no
		/// notification.
		/// </summary>
		private bool _isCompatible = true;
		public bool IsCompatible {
			get { return _isCompatible; }
			set {
				if (value != _isCompatible) {
					_isCompatible = value;
				}
			}
		}

		private bool _isUsedInAnotherJob;
		public bool IsUsedInAnotherJob {
			get { return _isUsedInAnotherJob; }
			set {
				if (value != _isUsedInAnotherJob) {
					_isUsedInAnotherJob = value;
				}
			}
		}

		private bool _areChangesToJobAllowed = true;
		public bool AreChangesToJobAllowed {
			get { return _areChangesToJobAllowed; }
			set {
				if (value != _areChangesToJobAllowed) {
					_areChangesToJobAllowed = value;
					OnPropertyChanged(new PropertyChangedEventArgs("AreChangesToJobAllowed"));
				}
			}
		}

		private bool _preventDeletingAndArchiving;
		public bool PreventDeletingAndArchiving {
			get { return _preventDeletingAndArchiving; }
			set {
				if (value != _preventDeletingAndArchiving) {
					_preventDeletingAndArchiving = value;
					OnPropertyChanged(new PropertyChangedEventArgs("PreventDeletingAndArchiving"));
				}
			}
		}

		/// <summary>
		/// Both members forward to the wrapped record. A null list, which is the default, is passed
		/// through unchanged to the record's own InitializeViaJobs.
		/// </summary>
		public bool IsInitializedViaJobs { get { return _blankInfo.IsInitializedViaJobs(); } }
		public void InitializeViaJobs(List<SManagedCamJobInfo> jobsForBlank = null) {
			_blankInfo.InitializeViaJobs(jobsForBlank);
		}

		#endregion

		public SiCCAMBlankInfoViewModel(SManagedCamBlankInfo blankInfo) {
			_blankInfo = blankInfo;
		}

		/// <summary>
		/// With fireOnPropertyChanged true, each field goes through its setter, so only the values
		/// that differ notify, and handlers run before the final swap while fields not yet assigned
		/// still hold old values. IsValid, BlankGUID and fields with no property are not copied
		/// this way, so they change silently at the final assignment. With false, the record is
		/// replaced and no event fires at all.
		/// </summary>
		public void UpdateBlankInfo(SManagedCamBlankInfo blankInfo, bool fireOnPropertyChanged) {
			if (fireOnPropertyChanged) {
				BlankID = blankInfo.m_uiBlankID;
				BlankName = blankInfo.m_sBlankName;
				IsRonde = blankInfo.m_bIsRonde;
				DisplayName = blankInfo.m_sDisplayName;
				LOTNumber = blankInfo.m_sLOTNumber;
				QRCodeID = blankInfo.m_sQRCodeID;
				ManufacturerID = blankInfo.m_uiManufacturerID;
				ManufacturerName = blankInfo.m_sManufacturerName;
				MaterialID = blankInfo.m_uiMaterialID;
				MaterialName = blankInfo.m_sMaterialName;
				ProcessingMode = blankInfo.m_eProcessingMode;
				BlankColorID = blankInfo.m_uiBlankColorID;
				BlankColorName = blankInfo.m_sBlankColorName;
				MaterialClassGroupMPColorRGB = blankInfo.m_uiMaterialClassGroupMPColorRGB;
				BlowFactorX = blankInfo.m_fBlowFactorX;
				BlowFactorY = blankInfo.m_fBlowFactorY;
				BlowFactorZ = blankInfo.m_fBlowFactorZ;
				BlowFactorBarcode = blankInfo.m_sBlowFactorBarcode;
				PreviewGUID = blankInfo.m_sPreviewGUID;
				LegendGUID = blankInfo.m_sLegendGUID;
				GeneratedAt = blankInfo.m_GeneratedAt;
				ProductionState = blankInfo.m_eProductionState;
				DeviceType = blankInfo.m_eDeviceType;
				HasBeenMachined = blankInfo.m_bHasBeenMachined;
			}
			// This runs in both branches, so afterwards the wrapped record is always the passed-in
			// one, whatever the setters did.
			_blankInfo = blankInfo;
		}

		#region INotifyPropertyChanged Implementation

		public event PropertyChangedEventHandler PropertyChanged;

		 /// <summary>
		 /// The handler is copied to a local first so that a subscriber removed between the null
		 /// check and the call cannot make the invocation hit a null delegate.
		 /// </summary>
		 public void OnPropertyChanged(PropertyChangedEventArgs e) {
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) {
				handler(this, e);
			}
		}

		#endregion

		#region IEquatable<SiCCAMBlankInfoViewModel> Implementation

		/// <summary>
		/// The hash comes only from the blank GUID, matching Equals, so two view models wrapping
		/// records with the same GUID collide as intended. A null GUID would throw a
		/// NullReferenceException here.
		/// </summary>
		public override int GetHashCode() {
			return _blankInfo.m_sBlankGUID.GetHashCode();
		}

		/// <summary>
		/// Compares the GUID strings ordinally and case-sensitively, so "ab" and "AB" count as
		/// different blanks. All other fields, including the UI flags, are ignored.
		/// </summary>
		public bool Equals(SiCCAMBlankInfoViewModel other) {
			if (other == null) return false;
			return _blankInfo.m_sBlankGUID.Equals(other._blankInfo.m_sBlankGUID);
		}

		#endregion

		#region Method declarations

		/// <summary>
		/// For SiIMaterialClassFilterData, a blank is never reported as printing or undefined
		/// material. Filtering therefore relies on the material ID and the colour value below.
		/// </summary>
		public bool GetIsPrintingMaterial(){
			return false;
		}

		public bool GetIsUndefinedMaterial(){
			return false;
		}
		
		public uint GetMaterialID() {
			return MaterialID;
		}
		
		public uint GetMaterialClassGroupMPColorRGB() {
			return MaterialClassGroupMPColorRGB;
		}

		#endregion
	}
	#endregion
}
