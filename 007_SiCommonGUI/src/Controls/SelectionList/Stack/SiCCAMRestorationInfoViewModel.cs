/*
 * Wraps one SManagedCamRestorationInfo record in _restorationInfo for binding in a selection list.
 * Almost every mirrored property is a read-only pass-through. Only PreviewGUID and ProductionState
 * write back to the record, and each raises PropertyChanged only when the value changes.
 * Evaluation state and the UI flags are kept in this object alone. There is no method to swap the
 * record after construction. Identity for Equals and GetHashCode is the record's m_sId, and the
 * material-filter methods report the record's own printing and undefined flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SiCAMManagedApiBlankDB;
using SiCAMManagedStructures;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiManagedCAMServerWrapper;

namespace SiCommonGUI.Controls.SelectionList.Stack {
	#region Class SiCCAMRestorationInfoViewModel
	public class SiCCAMRestorationInfoViewModel : INotifyPropertyChanged, IEquatable<SiCCAMRestorationInfoViewModel>, SiIMaterialClassFilterData {

		#region Public members copied from SiManagedCAMServerWrapper.SManagedCamRestorationInfo

		private SManagedCamRestorationInfo _restorationInfo;
		public SManagedCamRestorationInfo RestorationInfo { get { return _restorationInfo; } }

		public string Dentist {	get { return _restorationInfo.m_sDentistFullName; } }
		public string Patient {	get { return _restorationInfo.m_sPatientFullName; } }
		public string Technican { get { return _restorationInfo.m_sTechnicianFullName; } }
		public string OrderNumber { get { return _restorationInfo.m_sOrderNumber; } }
		/// <summary>
		/// Casts the stored integer directly, so a number with no defined member still yields an
		/// EStackRestorationType holding that number without any error.
		/// </summary>
		public EStackRestorationType StackRestorationType { get { return (EStackRestorationType)_restorationInfo.m_iStackRestorationTypeEnum; } }
		public int IndicationTypeEnum { get { return _restorationInfo.m_iIndicationTypeEnum; } }
		public SiEDeviceGroupType DeviceType { get { return _restorationInfo.m_eDeviceType; } }
		/// <summary>
		/// This is the same m_sId that Equals and GetHashCode use as the restoration's identity.
		/// </summary>
		public string GUID { get { return _restorationInfo.m_sId; } }
		public string PreviewGUID {
			get { return _restorationInfo.m_sPreviewGUID; }
			set {
				if (value != _restorationInfo.m_sPreviewGUID) {
					_restorationInfo.m_sPreviewGUID = value;
					OnPropertyChanged(new PropertyChangedEventArgs("PreviewGUID"));
				}
			}
		}
		public uint ManufacturerID { get { return _restorationInfo.m_uiManufacturerID; } }
		public string ManufacturerName { get { return _restorationInfo.m_sManufacturerName; } }
		public uint MaterialID { get { return _restorationInfo.m_uiMaterialID; } }
		public string MaterialName { get { return _restorationInfo.m_sMaterialName; } }
		public bool IsPrintingMaterial { get { return _restorationInfo.m_bIsPrintingMaterial; } }
		public bool IsUndefined { get { return _restorationInfo.m_bIsUndefined; } }
		public bool IsValid { get { return _restorationInfo.m_bIsValid; } }
		public uint MaterialClassGroupMPColorRGB { get { return _restorationInfo.m_uiMaterialClassGroupMPColorRGB; } }
		public DateTime GeneratedAt { get { return _restorationInfo.m_GeneratedAt; } }
		public uint FirstTooth { get { return _restorationInfo.m_uiFirstTooth; }}
		public uint LastTooth {	get { return _restorationInfo.m_uiLastTooth; } }
		public string ToothNumber { get { return _restorationInfo.m_sToothNumber; } }
		public bool IsUpperJaw { get { return _restorationInfo.m_bIsUpperJaw; } }
		public float WidthX { get { return _restorationInfo.m_fWidthX; } }
		public float LengthY { get { return _restorationInfo.m_fLengthY; } }
		public float HeightZ { get { return _restorationInfo.m_fHeightZ; } }
		public float SizeXHeightOptimized {	get { return _restorationInfo.m_fSizeXHeightOptimized; } }
		public float SizeYHeightOptimized {	get { return _restorationInfo.m_fSizeYHeightOptimized; } }
		public float SizeZHeightOptimized {	get { return _restorationInfo.m_fSizeZHeightOptimized; } }
		public string BottomBurType { get { return _restorationInfo.m_sBottomBurType; } }
	    /// <summary>
	    /// Returns the list object held in the record rather than a copy, so changes made through
	    /// it are visible to every holder of the same record.
	    /// </summary>
	    public List<SImplantData> Implants { get { return _restorationInfo.m_Implants; } }
		public SiEProductionState ProductionState {
			get { return _restorationInfo.m_eProductionState; }
			set {
				if (value != _restorationInfo.m_eProductionState) {
					_restorationInfo.m_eProductionState = value;
					OnPropertyChanged(new PropertyChangedEventArgs("ProductionState"));
				}
			}
		}
		/// <summary>
		/// Held in this view model, not in the wrapped record, so it starts at the enum's default
		/// value and is never read from or written to the server structure.
		/// </summary>
		private SiEEvaluationState _evaluationState;
		public SiEEvaluationState EvaluationState {
			get { return _evaluationState; }
			set {
				if (value != _evaluationState) {
					_evaluationState = value;
					OnPropertyChanged(new PropertyChangedEventArgs("EvaluationState"));
				}
			}
		}

		#endregion

		#region Additional public members accessible from the user interface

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
		/// Starts as true and is kept only here. It has no counterpart in the restoration record.
		/// </summary>
		private bool _isVisible = true;
		public bool IsVisible {
			get { return _isVisible; }
			set {
				if (value != _isVisible) {
					_isVisible = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsVisible"));
				}
			}
		}

		/// <summary>
		/// This setter and RequireConfirmationForDeselection's store the value without raising
		/// PropertyChanged, so listeners see a change only on a later read.
		/// </summary>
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

		private bool _requireConfirmationForDeselection;
		public bool RequireConfirmationForDeselection {
			get { return _requireConfirmationForDeselection; }
			set {
				if (value != _requireConfirmationForDeselection) {
					_requireConfirmationForDeselection = value;
				}
			}
		}

		/// <summary>
		/// Forwards to the record. A null jobs list, which is the default, is passed through
		/// unchanged.
		/// </summary>
		public bool IsInitializedViaJobs { get { return _restorationInfo.IsInitializedViaJobs(); } }
		public void InitializeViaJobs(List<SManagedCamJobInfo> jobsForRestoration = null) {
			_restorationInfo.InitializeViaJobs(jobsForRestoration);
		}

		#endregion
		
		/// <summary>
		/// The record is fixed from here on, because no member reassigns _restorationInfo.
		/// </summary>
		public SiCCAMRestorationInfoViewModel(SManagedCamRestorationInfo restorationInfo) {
			_restorationInfo = restorationInfo;
		}

		#region INotifyPropertyChanged Implementation

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Copies the delegate before the null check so an unsubscribe in between cannot cause a
		/// null invocation.
		/// </summary>
		public void OnPropertyChanged(PropertyChangedEventArgs e) {
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) {
				handler(this, e);
			}
		}

		#endregion
		
		#region IEquatable<SiCCAMRestorationInfoViewModel> Implementation

		/// <summary>
		/// Hashes only m_sId so that it agrees with Equals. A null id would throw a
		/// NullReferenceException here and in Equals.
		/// </summary>
		public override int GetHashCode() {
			return _restorationInfo.m_sId.GetHashCode();
		}

		/// <summary>
		/// Ordinal, case-sensitive comparison of the id strings. Two wrappers of records with equal
		/// ids are equal even if their UI flags differ.
		/// </summary>
		public bool Equals(SiCCAMRestorationInfoViewModel other) {
			if (other == null) return false;
			return _restorationInfo.m_sId.Equals(other._restorationInfo.m_sId);
		}

		#endregion

		#region Method declarations

		/// <summary>
		/// Unlike the blank view model, which always answers false here, these report the record's
		/// real printing and undefined flags to the material-class filter.
		/// </summary>
		public bool GetIsPrintingMaterial(){
			return IsPrintingMaterial;
		}

		public bool GetIsUndefinedMaterial(){
			return IsUndefined;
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
