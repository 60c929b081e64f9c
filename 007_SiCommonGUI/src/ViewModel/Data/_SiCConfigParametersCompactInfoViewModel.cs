/*
 * Abstract view model that mirrors a SiSConfigParametersCompactInfo record as bindable properties.
 * Each property setter stores a new value and raises OnPropertyChanged with the property's name,
 * but only when the value actually differs. OnUpdate copies the incoming record into these
 * properties. It always overwrites the task, group and preset list, and applies each optional flag
 * only when the record supplies one. It then hands the record on to the base class's OnUpdate.
 */
using System.Collections.Generic;
using VelleVan.Consts;




namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// The generic argument ties this view model to SiSConfigParametersCompactInfo, which is the
    /// type the base class passes into OnUpdate.
    /// </summary>
    public abstract class _SiCConfigParametersCompactInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSConfigParametersCompactInfo>
    {
        #region fields

        /// <summary>
        /// Backing fields are written only through their properties, so every change raises a
        /// notification; assigning a field directly would skip it.
        /// </summary>
        private SiEConfigParameterTask _taskID;
        private SiEParameterGroup _parameterGroup;
        private bool _userCanCreatePreset;
        /// <summary>
        /// Holds whatever list instance was last assigned, shared with the caller rather than a
        /// separate copy made here.
        /// </summary>
        private List<SiSParameterPresetCompactInfo> _presetList;
        private bool _isInConfiguration;
        private bool _isSplitted;
        private bool _isOnUpperJaw;
        private bool _hasDentureBiogenericParameters;
        private bool _hasDentureDatabaseParameters;
        private bool _hasExtendedLicense;
        private bool _showApplyToAll;
        private bool _applyToAll;
        private bool _hidePresetList;

        #endregion fields

        #region properties

        /// <summary>
        /// Each setter passes its property name as a string literal, so renaming a property means
        /// changing that literal too, or bound views will stop refreshing.
        /// </summary>
        public virtual SiEConfigParameterTask TaskID
        {
            get
            {
                return _taskID;
            }

            set
            {
                // The inequality guard suppresses redundant notifications; for example, setting
                // TaskID to the value it already holds raises nothing.
                if (_taskID != value)
                {
                    _taskID = value;
                    OnPropertyChanged("TaskID");

                }
            }
        }

        public virtual SiEParameterGroup ParameterGroup
        {
            get
            {
                return _parameterGroup;
            }

            set
            {
                if (_parameterGroup != value)
                {
                    _parameterGroup = value;
                    OnPropertyChanged("ParameterGroup");

                }
            }
        }

        public virtual bool UserCanCreatePreset
        {
            get
            {
                return _userCanCreatePreset;
            }

            set
            {
                if (_userCanCreatePreset != value)
                {
                    _userCanCreatePreset = value;
                    OnPropertyChanged("UserCanCreatePreset");

                }
            }
        }

        public virtual List<SiSParameterPresetCompactInfo> PresetList
        {
            get
            {
                return _presetList;
            }

            set
            {
                // List<T> does not overload !=, so this is a reference comparison. Assigning the
                // same list instance again raises no notification, and neither does adding or
                // removing items in the current list.
                if (_presetList != value)
                {
                    _presetList = value;
                    OnPropertyChanged("PresetList");

                }
            }
        }

        public virtual bool IsInConfiguration
        {
            get
            {
                return _isInConfiguration;
            }

            set
            {
                if (_isInConfiguration != value)
                {
                    _isInConfiguration = value;
                    OnPropertyChanged("IsInConfiguration");

                }
            }
        }

        public virtual bool IsSplitted
        {
            get
            {
                return _isSplitted;
            }

            set
            {
                if (_isSplitted != value)
                {
                    _isSplitted = value;
                    OnPropertyChanged("IsSplitted");

                }
            }
        }

        public virtual bool IsOnUpperJaw
        {
            get
            {
                return _isOnUpperJaw;
            }

            set
            {
                if (_isOnUpperJaw != value)
                {
                    _isOnUpperJaw = value;
                    OnPropertyChanged("IsOnUpperJaw");

                }
            }
        }

        public virtual bool HasDentureBiogenericParameters
        {
            get
            {
                return _hasDentureBiogenericParameters;
            }

            set
            {
                if (_hasDentureBiogenericParameters != value)
                {
                    _hasDentureBiogenericParameters = value;
                    OnPropertyChanged("HasDentureBiogenericParameters");

                }
            }
        }

        public virtual bool HasDentureDatabaseParameters
        {
            get
            {
                return _hasDentureDatabaseParameters;
            }

            set
            {
                if (_hasDentureDatabaseParameters != value)
                {
                    _hasDentureDatabaseParameters = value;
                    OnPropertyChanged("HasDentureDatabaseParameters");

                }
            }
        }

        public virtual bool HasExtendedLicense
        {
            get
            {
                return _hasExtendedLicense;
            }

            set
            {
                if (_hasExtendedLicense != value)
                {
                    _hasExtendedLicense = value;
                    OnPropertyChanged("HasExtendedLicense");

                }
            }
        }

        public virtual bool ShowApplyToAll
        {
            get
            {
                return _showApplyToAll;
            }

            set
            {
                if (_showApplyToAll != value)
                {
                    _showApplyToAll = value;
                    OnPropertyChanged("ShowApplyToAll");

                }
            }
        }

        public virtual bool ApplyToAll
        {
            get
            {
                return _applyToAll;
            }

            set
            {
                if (_applyToAll != value)
                {
                    _applyToAll = value;
                    OnPropertyChanged("ApplyToAll");

                }
            }
        }

        /// <summary>
        /// Follows the same guarded-setter pattern as the other flags.
        /// </summary>
        public virtual bool HidePresetList
        {
            get
            {
                return _hidePresetList;
            }

            set
            {
                if (_hidePresetList != value)
                {
                    _hidePresetList = value;
                    OnPropertyChanged("HidePresetList");

                }
            }
        }



        #endregion properties

        #region methods

        /// <summary>
        /// Has no behavior at this level; derived classes can override it.
        /// </summary>
        protected virtual void Initialize()
        {

        }

        /// <summary>
        /// For each optional flag, a null in the record means "leave unchanged", not "false". For
        /// example, if IsSplitted is true and m_tsIsSplitted is null, IsSplitted stays true and
        /// nothing is raised. If m_tsIsSplitted is false, IsSplitted becomes false and one
        /// notification fires.
        /// </summary>
        protected override void OnUpdate(SiSConfigParametersCompactInfo updateInfo)
        {
            // These three values have no null check and are copied on every update, so they always
            // reflect the latest record.
            TaskID = updateInfo.m_eTaskID;
            ParameterGroup = updateInfo.m_eParameterGroup;
            // The null test must come before the (bool) cast, because casting a null here would
            // throw.
            if (updateInfo.m_tsUserCanCreatePreset != null)
            {
                UserCanCreatePreset = (bool)updateInfo.m_tsUserCanCreatePreset;
            }
            // A null list in the record replaces the current list with null, unlike the guarded
            // flags, which keep their old value.
            PresetList = updateInfo.m_PresetList;
            if (updateInfo.m_tsIsInConfiguration != null)
            {
                IsInConfiguration = (bool)updateInfo.m_tsIsInConfiguration;
            }
            if (updateInfo.m_tsIsSplitted != null)
            {
                IsSplitted = (bool)updateInfo.m_tsIsSplitted;
            }
            if (updateInfo.m_tsIsOnUpperJaw != null)
            {
                IsOnUpperJaw = (bool)updateInfo.m_tsIsOnUpperJaw;
            }
            // The two denture flags are handled independently, so a record may update one and
            // leave the other as it was.
            if (updateInfo.m_tsHasDentureBiogenericParameters != null)
            {
                HasDentureBiogenericParameters = (bool)updateInfo.m_tsHasDentureBiogenericParameters;
            }
            if (updateInfo.m_tsHasDentureDatabaseParameters != null)
            {
                HasDentureDatabaseParameters = (bool)updateInfo.m_tsHasDentureDatabaseParameters;
            }
            if (updateInfo.m_tsHasExtendedLicense != null)
            {
                HasExtendedLicense = (bool)updateInfo.m_tsHasExtendedLicense;
            }
            if (updateInfo.m_tsShowApplyToAll != null)
            {
                ShowApplyToAll = (bool)updateInfo.m_tsShowApplyToAll;
            }
            if (updateInfo.m_tsApplyToAll != null)
            {
                ApplyToAll = (bool)updateInfo.m_tsApplyToAll;
            }
            // This is the last optional flag. Adding a new flag needs a field, a property and a
            // matching guarded block here.
            if (updateInfo.m_tsHidePresetList != null)
            {
                HidePresetList = (bool)updateInfo.m_tsHidePresetList;
            }

            // The base call comes after every property above has been assigned, so any work it
            // does sees the new values.
            base.OnUpdate(updateInfo);
        }

        #endregion methods
    }
}
