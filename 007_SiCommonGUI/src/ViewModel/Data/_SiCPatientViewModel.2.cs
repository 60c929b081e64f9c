using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
/// <summary>
/// Mirrors a patient record together with its per-field validation messages and the state of the
/// dialog buttons.
/// </summary>
public abstract class _SiCPatientViewModel : SiCGeneratedDataViewModelsListBase<SiSPatient>
{
#region public - [Self] properties

	#region property FirstName
	private string _firstName;

    public virtual string FirstName
	{
		get
		{
			return _firstName;
		}
		set
		{
			if (_firstName != value)
			{
				_firstName = value;

				OnPropertyChanged("FirstName");
			}
		}
	}
	#endregion // property FirstName
	#region property FirstNameError
	/// <summary>
	/// Validation message for FirstName; like the other Error fields it is only replaced when the
	/// update sends a meaningful string.
	/// </summary>
	private string _firstNameError;

    public virtual string FirstNameError
	{
		get
		{
			return _firstNameError;
		}
		set
		{
			if (_firstNameError != value)
			{
				_firstNameError = value;

				OnPropertyChanged("FirstNameError");
			}
		}
	}
	#endregion // property FirstNameError
	#region property LastName
	private string _lastName;

    public virtual string LastName
	{
		get
		{
			return _lastName;
		}
		set
		{
			if (_lastName != value)
			{
				_lastName = value;

				OnPropertyChanged("LastName");
			}
		}
	}
	#endregion // property LastName
	#region property LastNameError
	private string _lastNameError;

    public virtual string LastNameError
	{
		get
		{
			return _lastNameError;
		}
		set
		{
			if (_lastNameError != value)
			{
				_lastNameError = value;

				OnPropertyChanged("LastNameError");
			}
		}
	}
	#endregion // property LastNameError
	#region property ExtId
	private string _extId;

    public virtual string ExtId
	{
		get
		{
			return _extId;
		}
		set
		{
			if (_extId != value)
			{
				_extId = value;

				OnPropertyChanged("ExtId");
			}
		}
	}
	#endregion // property ExtId
	#region property ExtIdError
	private string _extIdError;

    public virtual string ExtIdError
	{
		get
		{
			return _extIdError;
		}
		set
		{
			if (_extIdError != value)
			{
				_extIdError = value;

				OnPropertyChanged("ExtIdError");
			}
		}
	}
	#endregion // property ExtIdError
	#region property DateOfBirth
	private string _dateOfBirth;

    public virtual string DateOfBirth
	{
		get
		{
			return _dateOfBirth;
		}
		set
		{
			if (_dateOfBirth != value)
			{
				_dateOfBirth = value;

				OnPropertyChanged("DateOfBirth");
			}
		}
	}
	#endregion // property DateOfBirth
	#region property DateOfBirthError
	private string _dateOfBirthError;

    public virtual string DateOfBirthError
	{
		get
		{
			return _dateOfBirthError;
		}
		set
		{
			if (_dateOfBirthError != value)
			{
				_dateOfBirthError = value;

				OnPropertyChanged("DateOfBirthError");
			}
		}
	}
	#endregion // property DateOfBirthError
	#region property UUID
	private string _uUID;

    public virtual string UUID
	{
		get
		{
			return _uUID;
		}
		set
		{
			if (_uUID != value)
			{
				_uUID = value;

				OnPropertyChanged("UUID");
			}
		}
	}
	#endregion // property UUID
	#region property DisplayType
	private SiEDisplayType _displayType;

    public virtual SiEDisplayType DisplayType
	{
		get
		{
			return _displayType;
		}
		set
		{
			if (_displayType != value)
			{
				_displayType = value;

				OnPropertyChanged("DisplayType");
			}
		}
	}
	#endregion // property DisplayType
	#region property Dentist
	private string _dentist;

    public virtual string Dentist
	{
		get
		{
			return _dentist;
		}
		set
		{
			if (_dentist != value)
			{
				_dentist = value;

				OnPropertyChanged("Dentist");
			}
		}
	}
	#endregion // property Dentist
	#region property DentistError
	private string _dentistError;

    public virtual string DentistError
	{
		get
		{
			return _dentistError;
		}
		set
		{
			if (_dentistError != value)
			{
				_dentistError = value;

				OnPropertyChanged("DentistError");
			}
		}
	}
	#endregion // property DentistError
	#region property DentistUUID
	private string _dentistUUID;

    public virtual string DentistUUID
	{
		get
		{
			return _dentistUUID;
		}
		set
		{
			if (_dentistUUID != value)
			{
				_dentistUUID = value;

				OnPropertyChanged("DentistUUID");
			}
		}
	}
	#endregion // property DentistUUID
	#region property PictureGUID
	private string _pictureGUID;

    public virtual string PictureGUID
	{
		get
		{
			return _pictureGUID;
		}
		set
		{
			if (_pictureGUID != value)
			{
				_pictureGUID = value;

				OnPropertyChanged("PictureGUID");
			}
		}
	}
	#endregion // property PictureGUID
	#region property Product
	private string _product;

    public virtual string Product
	{
		get
		{
			return _product;
		}
		set
		{
			if (_product != value)
			{
				_product = value;

				OnPropertyChanged("Product");
			}
		}
	}
	#endregion // property Product
	#region property ProductVersion
	private string _productVersion;

    public virtual string ProductVersion
	{
		get
		{
			return _productVersion;
		}
		set
		{
			if (_productVersion != value)
			{
				_productVersion = value;

				OnPropertyChanged("ProductVersion");
			}
		}
	}
	#endregion // property ProductVersion
	#region property CameraType
	private string _cameraType;

    public virtual string CameraType
	{
		get
		{
			return _cameraType;
		}
		set
		{
			if (_cameraType != value)
			{
				_cameraType = value;

				OnPropertyChanged("CameraType");
			}
		}
	}
	#endregion // property CameraType
	#region property InsufficientData
	private bool _insufficientData;

    public virtual bool InsufficientData
	{
		get
		{
			return _insufficientData;
		}
		set
		{
			if (_insufficientData != value)
			{
				_insufficientData = value;

				OnPropertyChanged("InsufficientData");
			}
		}
	}
	#endregion // property InsufficientData
	#region property AutoEdit
	private bool _autoEdit;

    public virtual bool AutoEdit
	{
		get
		{
			return _autoEdit;
		}
		set
		{
			if (_autoEdit != value)
			{
				_autoEdit = value;

				OnPropertyChanged("AutoEdit");
			}
		}
	}
	#endregion // property AutoEdit
	#region property CancelButtonInfo
	private SiSItemInfoBase _cancelButtonInfo;

    public virtual SiSItemInfoBase CancelButtonInfo
	{
		get
		{
			return _cancelButtonInfo;
		}
		set
		{
			if (_cancelButtonInfo != value)
			{
				_cancelButtonInfo = value;

				OnPropertyChanged("CancelButtonInfo");
			}
		}
	}
	#endregion // property CancelButtonInfo
	#region property SaveButtonInfo
	private SiSItemInfoBase _saveButtonInfo;

    public virtual SiSItemInfoBase SaveButtonInfo
	{
		get
		{
			return _saveButtonInfo;
		}
		set
		{
			if (_saveButtonInfo != value)
			{
				_saveButtonInfo = value;

				OnPropertyChanged("SaveButtonInfo");
			}
		}
	}
	#endregion // property SaveButtonInfo
	#region property SaveAndAddButtonInfo
	private SiSItemInfoBase _saveAndAddButtonInfo;

    public virtual SiSItemInfoBase SaveAndAddButtonInfo
	{
		get
		{
			return _saveAndAddButtonInfo;
		}
		set
		{
			if (_saveAndAddButtonInfo != value)
			{
				_saveAndAddButtonInfo = value;

				OnPropertyChanged("SaveAndAddButtonInfo");
			}
		}
	}
	#endregion // property SaveAndAddButtonInfo
	#region property AddCaseButtonInfo
	private SiSItemInfoBase _addCaseButtonInfo;

    public virtual SiSItemInfoBase AddCaseButtonInfo
	{
		get
		{
			return _addCaseButtonInfo;
		}
		set
		{
			if (_addCaseButtonInfo != value)
			{
				_addCaseButtonInfo = value;

				OnPropertyChanged("AddCaseButtonInfo");
			}
		}
	}
	#endregion // property AddCaseButtonInfo
	#region property ExtendedLicense
	private SiEExtendedLicense _extendedLicense;

    public virtual SiEExtendedLicense ExtendedLicense
	{
		get
		{
			return _extendedLicense;
		}
		set
		{
			if (_extendedLicense != value)
			{
				_extendedLicense = value;

				OnPropertyChanged("ExtendedLicense");
			}
		}
	}
	#endregion // property ExtendedLicense
	#region property IsSaveEnabled
	private bool _isSaveEnabled;

    public virtual bool IsSaveEnabled
	{
		get
		{
			return _isSaveEnabled;
		}
		set
		{
			if (_isSaveEnabled != value)
			{
				_isSaveEnabled = value;

				OnPropertyChanged("IsSaveEnabled");
			}
		}
	}
	#endregion // property IsSaveEnabled
	#region property CaseGUID
	private string _caseGUID;

    public virtual string CaseGUID
	{
		get
		{
			return _caseGUID;
		}
		set
		{
			if (_caseGUID != value)
			{
				_caseGUID = value;

				OnPropertyChanged("CaseGUID");
			}
		}
	}
	#endregion // property CaseGUID
#endregion // Self

#region property CancelButtonInfoVM
public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> CancelButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
#endregion // property CancelButtonInfoVM
#region property SaveButtonInfoVM
public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> SaveButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
#endregion // property SaveButtonInfoVM
#region property SaveAndAddButtonInfoVM
public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> SaveAndAddButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
#endregion // property SaveAndAddButtonInfoVM
#region property AddCaseButtonInfoVM
public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> AddCaseButtonInfoVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
#endregion // property AddCaseButtonInfoVM
#region Installation methods

	protected virtual void Initialize()
	{
	}

	/// <summary>
	/// Since ignored strings keep their old value, an error message can be changed by the backend
	/// but never cleared through a null.
	/// </summary>
	protected override void OnUpdate(SiSPatient updateInfo)
	{
		if (updateInfo.m_FirstName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_FirstName))
		{
			this.FirstName = updateInfo.m_FirstName;
		}
		if (updateInfo.m_FirstNameError != null && !SiSStringTemplates.IsIgnore(updateInfo.m_FirstNameError))
		{
			this.FirstNameError = updateInfo.m_FirstNameError;
		}
		if (updateInfo.m_LastName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_LastName))
		{
			this.LastName = updateInfo.m_LastName;
		}
		if (updateInfo.m_LastNameError != null && !SiSStringTemplates.IsIgnore(updateInfo.m_LastNameError))
		{
			this.LastNameError = updateInfo.m_LastNameError;
		}
		if (updateInfo.m_ExtId != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ExtId))
		{
			this.ExtId = updateInfo.m_ExtId;
		}
		if (updateInfo.m_ExtIdError != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ExtIdError))
		{
			this.ExtIdError = updateInfo.m_ExtIdError;
		}
		if (updateInfo.m_DateOfBirth != null && !SiSStringTemplates.IsIgnore(updateInfo.m_DateOfBirth))
		{
			this.DateOfBirth = updateInfo.m_DateOfBirth;
		}
		if (updateInfo.m_DateOfBirthError != null && !SiSStringTemplates.IsIgnore(updateInfo.m_DateOfBirthError))
		{
			this.DateOfBirthError = updateInfo.m_DateOfBirthError;
		}
		if (updateInfo.m_sUUID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sUUID))
		{
			this.UUID = updateInfo.m_sUUID;
		}
		// Enums are always assigned, with no "ignore" form, so every update sets DisplayType.
		this.DisplayType = updateInfo.m_eDisplayType;
		if (updateInfo.m_Dentist != null && !SiSStringTemplates.IsIgnore(updateInfo.m_Dentist))
		{
			this.Dentist = updateInfo.m_Dentist;
		}
		if (updateInfo.m_DentistError != null && !SiSStringTemplates.IsIgnore(updateInfo.m_DentistError))
		{
			this.DentistError = updateInfo.m_DentistError;
		}
		if (updateInfo.m_DentistUUID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_DentistUUID))
		{
			this.DentistUUID = updateInfo.m_DentistUUID;
		}
		if (updateInfo.m_PictureGUID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_PictureGUID))
		{
			this.PictureGUID = updateInfo.m_PictureGUID;
		}
		if (updateInfo.m_Product != null && !SiSStringTemplates.IsIgnore(updateInfo.m_Product))
		{
			this.Product = updateInfo.m_Product;
		}
		if (updateInfo.m_ProductVersion != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ProductVersion))
		{
			this.ProductVersion = updateInfo.m_ProductVersion;
		}
		if (updateInfo.m_CameraType != null && !SiSStringTemplates.IsIgnore(updateInfo.m_CameraType))
		{
			this.CameraType = updateInfo.m_CameraType;
		}
		if (updateInfo.m_bInsufficientData.HasValue)
	    {
		    this.InsufficientData = updateInfo.m_bInsufficientData.Value;
        }
		if (updateInfo.m_bAutoEdit.HasValue)
	    {
		    this.AutoEdit = updateInfo.m_bAutoEdit.Value;
        }
		// Each button is stored both as raw info and in its own child view model, so the raw
		// property and the child view model stay in step.
		this.CancelButtonInfo = updateInfo.m_CancelButtonInfo;
		// isMandatoryUpdate forces the child view model to refresh even when its own change check
		// would skip it.
		this.CancelButtonInfoVM.Update(updateInfo.m_CancelButtonInfo, isMandatoryUpdate: true);
		this.SaveButtonInfo = updateInfo.m_SaveButtonInfo;
		this.SaveButtonInfoVM.Update(updateInfo.m_SaveButtonInfo, isMandatoryUpdate: true);
		this.SaveAndAddButtonInfo = updateInfo.m_SaveAndAddButtonInfo;
		this.SaveAndAddButtonInfoVM.Update(updateInfo.m_SaveAndAddButtonInfo, isMandatoryUpdate: true);
		this.AddCaseButtonInfo = updateInfo.m_AddCaseButtonInfo;
		this.AddCaseButtonInfoVM.Update(updateInfo.m_AddCaseButtonInfo, isMandatoryUpdate: true);
		// Always overwritten, like DisplayType.
		this.ExtendedLicense = updateInfo.m_eExtendedLicense;
		if (updateInfo.m_tsIsSaveEnabled.HasValue)
	    {
		    this.IsSaveEnabled = updateInfo.m_tsIsSaveEnabled.Value;
        }
		if (updateInfo.m_sCaseGUID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sCaseGUID))
		{
			this.CaseGUID = updateInfo.m_sCaseGUID;
		}
		// Called last so base handling sees every field already applied.
		base.OnUpdate(updateInfo);
	}	

#endregion // Installation methods
}

/// <summary>
/// Concrete patient view model; the constructor invokes the Initialize hook.
/// </summary>
public class SiCPatientViewModel : _SiCPatientViewModel
{
    public SiCPatientViewModel()
    {
        Initialize();
    }
}

}
