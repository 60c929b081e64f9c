/*
 * View model for one patient entry in the order selection list. Update, reached through
 * DataUpdate, copies a SiSPatient message into the properties. It chooses how last name and
 * dentist are filled from the view mode given to the constructor, converts the date of birth and
 * derives HasError from the error strings and the insufficient-data flag. Each setter hands its
 * property name, a lambda that writes the backing field and the new value to a base-class helper.
 * The error, identity and HasError setters are private, so outside code can change those only
 * through Update.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using VelleVan.Consts;
    using System.Diagnostics;

    using SiCommonGUI.Converters;
    using SiCommonGUI.Helpers;
    using SiEffects;

    [DebuggerDisplay("SiCPatientModel[FirstName={FirstName}, LastName={LastName}, IsSelected={IsSelected}, Uuid={Uuid}]")]
    public class SiCPatientViewModel : SiCViewModelBase
    {
        #region Private Members

        /// <summary>
        /// All strings start empty rather than null, which is the value the HasError check in
        /// Update compares the error strings against.
        /// </summary>
        private string _firstName = string.Empty;
        private string _firstNameError = string.Empty;
        private string _lastName = string.Empty;
        private string _lastNameError = string.Empty;
        private string _technician = string.Empty;
        private string _technicianError = string.Empty;
        private string _dateOfBirth = string.Empty;
        private string _dateOfBirthError = string.Empty;
        private string _dentist = string.Empty;
        private string _extID = string.Empty;
        private string _extIDError = string.Empty;
        private string _uuid = string.Empty;
        private string _cameraType = string.Empty;
        private string _productVersion = string.Empty;
        private bool _hasError = false;
        /// <summary>
        /// Save starts enabled and stays so until a message carries m_tsIsSaveEnabled.
        /// </summary>
        private bool _isSaveEnabled = true;
        private bool _isAutoEdit = false;
        /// <summary>
        /// Fixed at construction; it decides which SiSPatient fields feed LastName and Dentist in
        /// Update.
        /// </summary>
        private SiEOrderSelectionViewMode _currentOrderSelectionViewMode;

        #endregion

        #region Public Methods and Operators
        public SiCPatientViewModel(SiEOrderSelectionViewMode currentViewMode)
        {
            _currentOrderSelectionViewMode = currentViewMode;
            // The inherited default comparer sorts alphanumerically by LastName; in the mode where
            // Update swaps fields, LastName holds the dentist value, so sorting then follows the
            // dentist.
            _defaultComparer = new SiCAlphanumComparatorFast();
            _defaultComparer.PropertyName = "LastName";
        }

        /// <summary>
        /// MemberwiseClone copies every field, so the copy shares the original's comparer instance
        /// and string references, but later setter calls on one object don't change the other's
        /// fields.
        /// </summary>
        public SiCPatientViewModel ShallowCopy()
        {
            return (SiCPatientViewModel)this.MemberwiseClone();
        }

        #endregion

        #region Properties

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                UpdateStringProperty(
                    "FirstName",
                    newValue =>
                    {
                        _firstName = newValue;
                    },
                    value);
            }
        }
        public string FirstNameError
        {
            get
            {
                return _firstNameError;
            }
            private set
            {
                UpdateStringProperty(
                    "FirstNameError",
                    newValue =>
                    {
                        _firstNameError = newValue;
                    },
                    value);
            }
        }
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                UpdateStringProperty(
                    "LastName",
                    newValue =>
                    {
                        _lastName = newValue;
                    },
                    value);
            }
        }
        public string LastNameError
        {
            get
            {
                return _lastNameError;
            }
            private set
            {
                UpdateStringProperty(
                    "LastNameError",
                    newValue =>
                    {
                        _lastNameError = newValue;
                    },
                    value);
            }
        }
        public string Technician
        {
            get
            {
                return _technician;
            }
            set
            {
                UpdateStringProperty(
                    "Technician",
                    newValue =>
                    {
                        _technician = newValue;
                    },
                    value);
            }
        }
        public string TechnicianError
        {
            get
            {
                return _technicianError;
            }
            private set
            {
                UpdateStringProperty(
                    "TechnicianError",
                    newValue =>
                    {
                        _technicianError = newValue;
                    },
                    value);
            }
        }
        public string DateOfBirth
        {
            get
            {
                return _dateOfBirth;
            }
            set
            {
                UpdateStringProperty(
                    "DateOfBirth",
                    newValue =>
                    {
                        _dateOfBirth = newValue;
                    },
                    value);
            }
        }
        public string DateOfBirthError
        {
            get
            {
                return _dateOfBirthError;
            }
            private set
            {
                UpdateStringProperty(
                    "DateOfBirthError",
                    newValue =>
                    {
                        _dateOfBirthError = newValue;
                    },
                    value);
            }
        }
        public string Dentist
        {
            get
            {
                return _dentist;
            }
            set
            {
                UpdateStringProperty(
                    "Dentist",
                    newValue =>
                    {
                        _dentist = newValue;
                    },
                    value);
            }
        }
        public string ExtID
        {
            get
            {
                return _extID;
            }
            set
            {
                UpdateStringProperty(
                    "ExtID",
                    newValue =>
                    {
                        _extID = newValue;
                    },
                    value);
            }
        }
        public string ExtIDError
        {
            get
            {
                return _extIDError;
            }
            private set
            {
                UpdateStringProperty(
                    "ExtIDError",
                    newValue =>
                    {
                        _extIDError = newValue;
                    },
                    value);
            }
        }
        public string Uuid
        {
            get
            {
                return _uuid;
            }
            private set
            {
                UpdateStringProperty(
                    "Uuid",
                    newValue =>
                    {
                        _uuid = newValue;
                    },
                    value);
            }
        }
        public string CameraType
        {
            get
            {
                return _cameraType;
            }
            private set
            {
                UpdateStringProperty(
                    "CameraType",
                    newValue =>
                    {
                        _cameraType = newValue;
                    },
                    value);
            }
        }
        public string ProductVersion
        {
            get
            {
                return _productVersion;
            }
            private set
            {
                UpdateStringProperty(
                    "ProductVersion",
                    newValue =>
                    {
                        _productVersion = newValue;
                    },
                    value);
            }
        }
        /// <summary>
        /// Set only inside Update from the last message; editing FirstName or other fields directly
        /// doesn't recompute it.
        /// </summary>
        public bool HasError
        {
            get
            {
                return _hasError;
            }
            private set
            {
                UpdateBoolProperty(
                    "HasError",
                    newValue =>
                    {
                        _hasError = newValue;
                    },
                    value);
            }
        }
        /// <summary>
        /// Taken from m_bAutoEdit only when a message carries it; otherwise the current value,
        /// false at first, stays.
        /// </summary>
        public bool IsAutoEdit
        {
            get
            {
                return _isAutoEdit;
            }
            set
            {
                UpdateBoolProperty(
                    "IsAutoEdit",
                    newValue =>
                    {
                        _isAutoEdit = newValue;
                    },
                    value);
            }
        }
        public bool IsSaveEnabled
        {
            get
            {
                return _isSaveEnabled;
            }
            set
            {
                UpdateBoolProperty(
                    "IsSaveEnabled",
                    newValue =>
                    {
                        _isSaveEnabled = newValue;
                    },
                    value);
            }
        }

        /// <summary>
        /// Internal entry point so other classes in this assembly can feed a message into the
        /// protected Update.
        /// </summary>
        internal void DataUpdate(object info)
        {
            Update(info);
        }

        #endregion

        #region Protected Methods
        protected override void Update(object info)
        {
            // Info that isn't a SiSPatient, null included, leaves the model unchanged.
            SiSPatient savedPatientInfo = info as SiSPatient;

            if (savedPatientInfo != null)
            {
                // FirstName and its error are copied in every view mode.
                FirstName = savedPatientInfo.m_FirstName;
                FirstNameError = savedPatientInfo.m_FirstNameError;

                // LastName, LastNameError and Dentist depend on the view mode; in this first mode
                // they come straight from the matching fields.
                if (_currentOrderSelectionViewMode == SiEOrderSelectionViewMode.CERECMode)
                {
                    LastName = savedPatientInfo.m_LastName;
                    LastNameError = savedPatientInfo.m_LastNameError;
                    Dentist = savedPatientInfo.m_Dentist;
                }
                else if (_currentOrderSelectionViewMode == SiEOrderSelectionViewMode.inLabMode)
                {
                    // Here the fields cross over: with m_LastName "A" and m_Dentist "B", LastName
                    // becomes "B" and Dentist "A", and LastNameError takes m_DentistError.
                    LastName = savedPatientInfo.m_Dentist;
                    LastNameError = savedPatientInfo.m_DentistError;
                    Dentist = savedPatientInfo.m_LastName;
                }
                else if (_currentOrderSelectionViewMode == SiEOrderSelectionViewMode.CERECOrthoMode)
                {
                    LastName = savedPatientInfo.m_LastName;
                    LastNameError = savedPatientInfo.m_LastNameError;
                }
                // The date of birth is replaced only when the incoming value isn't the ignore
                // template and the customer model isn't editing, so a running edit isn't
                // overwritten. The string is passed through SiCStringToDateStringConverter and the
                // result's ToString() is stored.
                if(!SiSStringTemplates.IsIgnore(savedPatientInfo.m_DateOfBirth) && !SiCOrderSelection.Instance.CustomerModel.IsEditing)
                {
                    SiCStringToDateStringConverter dateCon = new SiCStringToDateStringConverter();
                    DateOfBirth = dateCon.Convert(savedPatientInfo.m_DateOfBirth, typeof(string), null, null).ToString();
                }

                // Unlike DateOfBirth, its error text is taken from every message.
                DateOfBirthError = savedPatientInfo.m_DateOfBirthError;

                // These five values are copied on every update, whatever the message holds.
                ExtID = savedPatientInfo.m_ExtId;
                ExtIDError = savedPatientInfo.m_ExtIdError;

                Uuid = savedPatientInfo.m_sUUID;
                CameraType = savedPatientInfo.m_CameraType;
                ProductVersion = savedPatientInfo.m_ProductVersion;

                // HasError is true when any of the four checked error strings is non-empty, or
                // else when m_bInsufficientData is present and true. For example, all errors empty
                // with m_bInsufficientData null gives false. Because each branch assigns it, a
                // clean message clears an earlier error.
                if (FirstNameError != string.Empty || LastNameError != string.Empty ||
                    DateOfBirthError != string.Empty || ExtIDError != string.Empty)
                {
                    HasError = true;
                }
                else if (savedPatientInfo.m_bInsufficientData.HasValue && savedPatientInfo.m_bInsufficientData.Value == true)
                {
                    HasError = true;
                }
                else
                {
                    HasError = false;
                }

                // The nullable flags below are applied only when present, so a message without
                // them keeps the current values; IsEnabled, IsVisible and IsSelected come from the
                // base class.
                if (savedPatientInfo.m_bAutoEdit.HasValue)
                {
                    IsAutoEdit = savedPatientInfo.m_bAutoEdit.Value;
                }
                if (savedPatientInfo.m_tsIsSaveEnabled.HasValue)
                {
                    IsSaveEnabled = savedPatientInfo.m_tsIsSaveEnabled.Value;
                }
                if (savedPatientInfo.isEnabled.HasValue)
                {
                    IsEnabled = savedPatientInfo.isEnabled.Value;
                }
                if (savedPatientInfo.isVisible.HasValue)
                {
                    IsVisible = savedPatientInfo.isVisible.Value;
                }
                if (savedPatientInfo.isSelected.HasValue)
                {
                    IsSelected = savedPatientInfo.isSelected.Value;
                }
            }
        }

        #endregion
    }
}
