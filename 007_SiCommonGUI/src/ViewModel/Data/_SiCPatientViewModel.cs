// Generated code
using System.Collections.Generic;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract partial class _SiCPatientViewModel: SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSPatient>
	{
		/// <summary>
		/// Backing fields for the bindable properties below. OnUpdate writes them only through the
		/// setters, so each change it makes is announced under the property's name.
		/// </summary>
		private string _firstName;
		private string _lastName;
		private string _lastNameError;
		private string _extId;
		private string _extIdError;
		private string _dateOfBirth;
		private string _dateOfBirthError;
		private string _uUID;
		/// <summary>
		/// Enum-typed state. OnUpdate overwrites it on every update without the null or ignore
		/// check that the string fields get.
		/// </summary>
		private VelleVan.Consts.SiEDisplayType _displayType;
		private string _dentist;
		private string _dentistError;
		private string _dentistUUID;
		private string _pictureGUID;
		private string _product;
		private string _productVersion;
		private string _cameraType;
		/// <summary>
		/// Plain bools here, although the incoming update carries them as nullable values. A
		/// missing value in the update leaves these fields untouched.
		/// </summary>
		private bool _insufficientData;
		private bool _autoEdit;
		/// <summary>
		/// Button descriptions held by reference. OnUpdate also passes each one into its matching
		/// child view model, such as CancelButtonInfoVM.
		/// </summary>
		private VelleVan.Consts.SiSItemInfoBase _cancelButtonInfo;
		private VelleVan.Consts.SiSItemInfoBase _saveButtonInfo;
		private VelleVan.Consts.SiSItemInfoBase _saveAndAddButtonInfo;
		private VelleVan.Consts.SiSItemInfoBase _addCaseButtonInfo;
		private VelleVan.Consts.SiEExtendedLicense _extendedLicense;
		private bool _isSaveEnabled;
		private bool _isDeleteEnabled;
		private string _caseGUID;
		/// <summary>
		/// Holds whatever list reference the last update supplied, including null.
		/// </summary>
		private System.Collections.Generic.List<string> _dentistList;
		
		/// <summary>
		/// Every setter follows this pattern: it stores the value and calls OnPropertyChanged with
		/// the literal property name only when the new value differs, so applying an identical
		/// update again raises no events. Strings compare by content, so a different string object
		/// with the same text does not count as a change.
		/// </summary>
		public virtual string FirstName
		{
			get { return _firstName; }
			set
			{
				if (_firstName != value)
				{
					_firstName = value;
					OnPropertyChanged("FirstName");
				}
			}
		}
		
		/// <summary>
		/// Error strings are not computed here. They arrive in the update and follow the same null
		/// and ignore rules as the values they sit beside.
		/// </summary>
		public virtual string FirstNameError
		{
			get { return _firstNameError; }
			set
			{
				if (_firstNameError != value)
				{
					_firstNameError = value;
					OnPropertyChanged("FirstNameError");
				}
			}
		}
		
		public virtual string LastName
		{
			get { return _lastName; }
			set
			{
				if (_lastName != value)
				{
					_lastName = value;
					OnPropertyChanged("LastName");
				}
			}
		}
		
		public virtual string LastNameError
		{
			get { return _lastNameError; }
			set
			{
				if (_lastNameError != value)
				{
					_lastNameError = value;
					OnPropertyChanged("LastNameError");
				}
			}
		}
		
		public virtual string ExtId
		{
			get { return _extId; }
			set
			{
				if (_extId != value)
				{
					_extId = value;
					OnPropertyChanged("ExtId");
				}
			}
		}
		
		public virtual string ExtIdError
		{
			get { return _extIdError; }
			set
			{
				if (_extIdError != value)
				{
					_extIdError = value;
					OnPropertyChanged("ExtIdError");
				}
			}
		}
		
		public virtual string DateOfBirth
		{
			get { return _dateOfBirth; }
			set
			{
				if (_dateOfBirth != value)
				{
					_dateOfBirth = value;
					OnPropertyChanged("DateOfBirth");
				}
			}
		}
		
		public virtual string DateOfBirthError
		{
			get { return _dateOfBirthError; }
			set
			{
				if (_dateOfBirthError != value)
				{
					_dateOfBirthError = value;
					OnPropertyChanged("DateOfBirthError");
				}
			}
		}
		
		public virtual string UUID
		{
			get { return _uUID; }
			set
			{
				if (_uUID != value)
				{
					_uUID = value;
					OnPropertyChanged("UUID");
				}
			}
		}
		
		/// <summary>
		/// Enum comparison is by numeric value, so reassigning the same member raises nothing.
		/// </summary>
		public virtual VelleVan.Consts.SiEDisplayType DisplayType
		{
			get { return _displayType; }
			set
			{
				if (_displayType != value)
				{
					_displayType = value;
					OnPropertyChanged("DisplayType");
				}
			}
		}
		
		public virtual string Dentist
		{
			get { return _dentist; }
			set
			{
				if (_dentist != value)
				{
					_dentist = value;
					OnPropertyChanged("Dentist");
				}
			}
		}
		
		public virtual string DentistError
		{
			get { return _dentistError; }
			set
			{
				if (_dentistError != value)
				{
					_dentistError = value;
					OnPropertyChanged("DentistError");
				}
			}
		}
		
		public virtual string DentistUUID
		{
			get { return _dentistUUID; }
			set
			{
				if (_dentistUUID != value)
				{
					_dentistUUID = value;
					OnPropertyChanged("DentistUUID");
				}
			}
		}
		
		public virtual string PictureGUID
		{
			get { return _pictureGUID; }
			set
			{
				if (_pictureGUID != value)
				{
					_pictureGUID = value;
					OnPropertyChanged("PictureGUID");
				}
			}
		}
		
		public virtual string Product
		{
			get { return _product; }
			set
			{
				if (_product != value)
				{
					_product = value;
					OnPropertyChanged("Product");
				}
			}
		}
		
		public virtual string ProductVersion
		{
			get { return _productVersion; }
			set
			{
				if (_productVersion != value)
				{
					_productVersion = value;
					OnPropertyChanged("ProductVersion");
				}
			}
		}
		
		public virtual string CameraType
		{
			get { return _cameraType; }
			set
			{
				if (_cameraType != value)
				{
					_cameraType = value;
					OnPropertyChanged("CameraType");
				}
			}
		}
		
		/// <summary>
		/// Changed only when the update's m_bInsufficientData has a value; see OnUpdate.
		/// </summary>
		public virtual bool InsufficientData
		{
			get { return _insufficientData; }
			set
			{
				if (_insufficientData != value)
				{
					_insufficientData = value;
					OnPropertyChanged("InsufficientData");
				}
			}
		}
		
		public virtual bool AutoEdit
		{
			get { return _autoEdit; }
			set
			{
				if (_autoEdit != value)
				{
					_autoEdit = value;
					OnPropertyChanged("AutoEdit");
				}
			}
		}
		
		/// <summary>
		/// For this reference type, != compares instances unless the type defines its own operator.
		/// Assigning a different object with identical contents therefore still raises
		/// CancelButtonInfo. The same holds for the other three button infos below.
		/// </summary>
		public virtual VelleVan.Consts.SiSItemInfoBase CancelButtonInfo
		{
			get { return _cancelButtonInfo; }
			set
			{
				if (_cancelButtonInfo != value)
				{
					_cancelButtonInfo = value;
					OnPropertyChanged("CancelButtonInfo");
				}
			}
		}
		
		public virtual VelleVan.Consts.SiSItemInfoBase SaveButtonInfo
		{
			get { return _saveButtonInfo; }
			set
			{
				if (_saveButtonInfo != value)
				{
					_saveButtonInfo = value;
					OnPropertyChanged("SaveButtonInfo");
				}
			}
		}
		
		public virtual VelleVan.Consts.SiSItemInfoBase SaveAndAddButtonInfo
		{
			get { return _saveAndAddButtonInfo; }
			set
			{
				if (_saveAndAddButtonInfo != value)
				{
					_saveAndAddButtonInfo = value;
					OnPropertyChanged("SaveAndAddButtonInfo");
				}
			}
		}
		
		public virtual VelleVan.Consts.SiSItemInfoBase AddCaseButtonInfo
		{
			get { return _addCaseButtonInfo; }
			set
			{
				if (_addCaseButtonInfo != value)
				{
					_addCaseButtonInfo = value;
					OnPropertyChanged("AddCaseButtonInfo");
				}
			}
		}
		
		public virtual VelleVan.Consts.SiEExtendedLicense ExtendedLicense
		{
			get { return _extendedLicense; }
			set
			{
				if (_extendedLicense != value)
				{
					_extendedLicense = value;
					OnPropertyChanged("ExtendedLicense");
				}
			}
		}
		
		public virtual bool IsSaveEnabled
		{
			get { return _isSaveEnabled; }
			set
			{
				if (_isSaveEnabled != value)
				{
					_isSaveEnabled = value;
					OnPropertyChanged("IsSaveEnabled");
				}
			}
		}
		
		public virtual bool IsDeleteEnabled
		{
			get { return _isDeleteEnabled; }
			set
			{
				if (_isDeleteEnabled != value)
				{
					_isDeleteEnabled = value;
					OnPropertyChanged("IsDeleteEnabled");
				}
			}
		}
		
		public virtual string CaseGUID
		{
			get { return _caseGUID; }
			set
			{
				if (_caseGUID != value)
				{
					_caseGUID = value;
					OnPropertyChanged("CaseGUID");
				}
			}
		}
		
		/// <summary>
		/// List&lt;string&gt; does not override equality, so only a different list instance or null
		/// raises DentistList. Adding items to or removing items from the current list raises
		/// nothing through this setter.
		/// </summary>
		public virtual System.Collections.Generic.List<string> DentistList
		{
			get { return _dentistList; }
			set
			{
				if (_dentistList != value)
				{
					_dentistList = value;
					OnPropertyChanged("DentistList");
				}
			}
		}
		

		
		/// <summary>
		/// Empty hook for derived classes to override. OnUpdate does not call it. The concrete
		/// SiCPickPointInfoViewModel and SiCRestorationElementSelectorInfoViewModel call their own
		/// Initialize from their constructors.
		/// </summary>
		protected virtual void Initialize()
		{
		}
		
		/// <summary>
		/// Copies one SiSPatient snapshot into the properties field by field, going through the
		/// setters so that each real change raises its notification. Strings are applied only when
		/// they are non-null and not flagged by SiSStringTemplates.IsIgnore, and nullable bools
		/// only when they have a value, so an update can carry just the fields that changed. Enums,
		/// button infos and the dentist list are always overwritten.
		/// </summary>
		protected override void OnUpdate(VelleVan.Consts.SiSPatient updateInfo)
		{
      // Example: with m_FirstName null, FirstName keeps its old text. With m_FirstName set to
      // "abc", FirstName becomes "abc" and raises FirstName only if the old text was different.
      if (updateInfo.m_FirstName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_FirstName))
      {
        FirstName = updateInfo.m_FirstName;
      }
      if (updateInfo.m_FirstNameError != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_FirstNameError))
      {
        FirstNameError = updateInfo.m_FirstNameError;
      }
      if (updateInfo.m_LastName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_LastName))
      {
        LastName = updateInfo.m_LastName;
      }
      if (updateInfo.m_LastNameError != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_LastNameError))
      {
        LastNameError = updateInfo.m_LastNameError;
      }
      if (updateInfo.m_ExtId != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_ExtId))
      {
        ExtId = updateInfo.m_ExtId;
      }
      if (updateInfo.m_ExtIdError != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_ExtIdError))
      {
        ExtIdError = updateInfo.m_ExtIdError;
      }
      if (updateInfo.m_DateOfBirth != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_DateOfBirth))
      {
        DateOfBirth = updateInfo.m_DateOfBirth;
      }
      if (updateInfo.m_DateOfBirthError != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_DateOfBirthError))
      {
        DateOfBirthError = updateInfo.m_DateOfBirthError;
      }
      // The source field is m_sUUID while the property is UUID. The same string rule applies, so a
      // null or ignored value keeps the current UUID.
      if (updateInfo.m_sUUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sUUID))
      {
        UUID = updateInfo.m_sUUID;
      }
      // An enum has no null or ignore marker, so DisplayType is overwritten on every update. A
      // snapshot built only to change names still sets DisplayType to whatever value it holds.
      DisplayType = updateInfo.m_eDisplayType;
      if (updateInfo.m_Dentist != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_Dentist))
      {
        Dentist = updateInfo.m_Dentist;
      }
      if (updateInfo.m_DentistError != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_DentistError))
      {
        DentistError = updateInfo.m_DentistError;
      }
      if (updateInfo.m_DentistUUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_DentistUUID))
      {
        DentistUUID = updateInfo.m_DentistUUID;
      }
      if (updateInfo.m_PictureGUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_PictureGUID))
      {
        PictureGUID = updateInfo.m_PictureGUID;
      }
      if (updateInfo.m_Product != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_Product))
      {
        Product = updateInfo.m_Product;
      }
      if (updateInfo.m_ProductVersion != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_ProductVersion))
      {
        ProductVersion = updateInfo.m_ProductVersion;
      }
      if (updateInfo.m_CameraType != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_CameraType))
      {
        CameraType = updateInfo.m_CameraType;
      }
      // The cast cannot throw because HasValue was checked first. With m_bInsufficientData null
      // the property keeps its previous value. With false it becomes false and notifies only if it
      // was true before.
      if (updateInfo.m_bInsufficientData.HasValue)
      {
        InsufficientData = (bool)updateInfo.m_bInsufficientData;
      }
      if (updateInfo.m_bAutoEdit.HasValue)
      {
        AutoEdit = (bool)updateInfo.m_bAutoEdit;
      }
      // Button infos are assigned even when null. The same object is then passed to the matching
      // child view model's Update with true as the second argument. The property setter, including
      // its OnPropertyChanged call, finishes before CancelButtonInfoVM.Update runs. The same order
      // repeats for the Save, SaveAndAdd and AddCase buttons.
      CancelButtonInfo = updateInfo.m_CancelButtonInfo;
      CancelButtonInfoVM.Update(updateInfo.m_CancelButtonInfo, true);
      SaveButtonInfo = updateInfo.m_SaveButtonInfo;
      SaveButtonInfoVM.Update(updateInfo.m_SaveButtonInfo, true);
      SaveAndAddButtonInfo = updateInfo.m_SaveAndAddButtonInfo;
      SaveAndAddButtonInfoVM.Update(updateInfo.m_SaveAndAddButtonInfo, true);
      AddCaseButtonInfo = updateInfo.m_AddCaseButtonInfo;
      AddCaseButtonInfoVM.Update(updateInfo.m_AddCaseButtonInfo, true);
      // Overwritten on every update, the same as DisplayType.
      ExtendedLicense = updateInfo.m_eExtendedLicense;
      // Save and delete enablement follow the nullable rule: only a present value changes them,
      // and a null keeps the current enabled state.
      if (updateInfo.m_tsIsSaveEnabled.HasValue)
      {
        IsSaveEnabled = (bool)updateInfo.m_tsIsSaveEnabled;
      }
      if (updateInfo.m_tsIsDeleteEnabled.HasValue)
      {
        IsDeleteEnabled = (bool)updateInfo.m_tsIsDeleteEnabled;
      }
      // A null or ignored m_sCaseGUID keeps the current CaseGUID.
      if (updateInfo.m_sCaseGUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sCaseGUID))
      {
        CaseGUID = updateInfo.m_sCaseGUID;
      }
      // Assigned unconditionally, so a null m_aDentistList clears DentistList. The stored
      // reference is the incoming one; no copy is made here.
      DentistList = updateInfo.m_aDentistList;
			

			
			// Runs after all properties are set, so any base handling of the update sees the new
			// values.
			base.OnUpdate(updateInfo);
		}
		
		
		/// <summary>
		/// The four child view models are created by property initializers, which run before any
		/// constructor body, so they exist before the first OnUpdate. Their private setters leave
		/// outside code only read access. OnUpdate refreshes them in place and never replaces them.
		/// </summary>
		public virtual SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase> CancelButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase>();
		public virtual SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase> SaveButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase>();
		public virtual SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase> SaveAndAddButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase>();
		public virtual SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase> AddCaseButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase>();
	}
}
