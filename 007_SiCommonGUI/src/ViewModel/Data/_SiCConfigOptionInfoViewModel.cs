/*
 * Holds one configuration option as bindable properties and refreshes them from a
 * SiSConfigOptionInfo snapshot passed to OnUpdate. Every property setter stores the value and
 * raises PropertyChanged only when it differs from the stored one, so an update that repeats the
 * same data stays silent. OnUpdate copies enums, unsigned integers, plain flags and lists
 * unconditionally. It applies nullable flags only when they carry a value, and strings only when
 * they are non-null and not flagged by SiSStringTemplates.IsIgnore; otherwise the earlier value
 * stays. The inherited OnUpdate runs last, after all assignments here.
 */
using System.Collections.Generic;

#region generated namespaces imports


#endregion

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Abstract, so it is used through a subclass; every property is virtual and can be overridden
    /// there without changing how OnUpdate feeds it.
    /// </summary>
    public abstract class _SiCConfigOptionInfoViewModel
        : SiCGeneratedDataViewModelsListBase< VelleVan.Consts.SiSConfigOptionInfo>
    {
        /// <summary>
        /// Identifies which option this entry stands for; OnUpdate copies m_eOption into it on
        /// every update.
        /// </summary>
        public virtual VelleVan.Consts.SiEConfigOptions Option
        {
            get { return _option; }
            set {
                // The inequality guard is the pattern every setter in this class follows: setting
                // Option twice to the same member raises PropertyChanged only the first time.
                if (_option != value)
                {
                    _option = value;
                    OnPropertyChanged(nameof( Option));
                }
            }
        }
        private VelleVan.Consts.SiEConfigOptions _option;
        public virtual bool IsDetailView
        {
            get { return _isDetailView; }
            set {
                if (_isDetailView != value)
                {
                    _isDetailView = value;
                    OnPropertyChanged(nameof( IsDetailView));
                }
            }
        }
        private bool _isDetailView;
        /// <summary>
        /// Keeps its last value across updates whose m_boolValue is null. For example, with
        /// BoolValue currently true, a null incoming flag leaves it true and raises nothing, while
        /// an incoming false sets it to false and raises one notification.
        /// </summary>
        public virtual bool BoolValue
        {
            get { return _boolValue; }
            set {
                if (_boolValue != value)
                {
                    _boolValue = value;
                    OnPropertyChanged(nameof( BoolValue));
                }
            }
        }
        private bool _boolValue;
        public virtual bool AdditionalBoolValue
        {
            get { return _additionalBoolValue; }
            set {
                if (_additionalBoolValue != value)
                {
                    _additionalBoolValue = value;
                    OnPropertyChanged(nameof( AdditionalBoolValue));
                }
            }
        }
        private bool _additionalBoolValue;
        public virtual bool ThirdBoolValue
        {
            get { return _thirdBoolValue; }
            set {
                if (_thirdBoolValue != value)
                {
                    _thirdBoolValue = value;
                    OnPropertyChanged(nameof( ThirdBoolValue));
                }
            }
        }
        private bool _thirdBoolValue;
        /// <summary>
        /// For strings, != compares content, so an update carrying an equal string in a different
        /// instance raises no notification.
        /// </summary>
        public virtual string CustomData
        {
            get { return _customData; }
            set {
                if (_customData != value)
                {
                    _customData = value;
                    OnPropertyChanged(nameof( CustomData));
                }
            }
        }
        private string _customData;
        public virtual string CustomData2
        {
            get { return _customData2; }
            set {
                if (_customData2 != value)
                {
                    _customData2 = value;
                    OnPropertyChanged(nameof( CustomData2));
                }
            }
        }
        private string _customData2;
        public virtual string CustomData3
        {
            get { return _customData3; }
            set {
                if (_customData3 != value)
                {
                    _customData3 = value;
                    OnPropertyChanged(nameof( CustomData3));
                }
            }
        }
        private string _customData3;
        /// <summary>
        /// Copied unconditionally from m_eDisabledConfigText, so every update replaces it even when
        /// the sender has nothing new to say about it.
        /// </summary>
        public virtual VelleVan.Consts.SiEDisabledConfigText DisabledConfigText
        {
            get { return _disabledConfigText; }
            set {
                if (_disabledConfigText != value)
                {
                    _disabledConfigText = value;
                    OnPropertyChanged(nameof( DisabledConfigText));
                }
            }
        }
        private VelleVan.Consts.SiEDisabledConfigText _disabledConfigText;
        public virtual bool IsAttachedToSelection
        {
            get { return _isAttachedToSelection; }
            set {
                if (_isAttachedToSelection != value)
                {
                    _isAttachedToSelection = value;
                    OnPropertyChanged(nameof( IsAttachedToSelection));
                }
            }
        }
        private bool _isAttachedToSelection;
        /// <summary>
        /// Unsigned, so no negative value can reach it; zero is copied like any other value.
        /// </summary>
        public virtual uint CustomInt
        {
            get { return _customInt; }
            set {
                if (_customInt != value)
                {
                    _customInt = value;
                    OnPropertyChanged(nameof( CustomInt));
                }
            }
        }
        private uint _customInt;
        public virtual uint CustomInt2
        {
            get { return _customInt2; }
            set {
                if (_customInt2 != value)
                {
                    _customInt2 = value;
                    OnPropertyChanged(nameof( CustomInt2));
                }
            }
        }
        private uint _customInt2;
        public virtual VelleVan.Consts.SiEExtendedConfigInfo ExtendedInfo
        {
            get { return _extendedInfo; }
            set {
                if (_extendedInfo != value)
                {
                    _extendedInfo = value;
                    OnPropertyChanged(nameof( ExtendedInfo));
                }
            }
        }
        private VelleVan.Consts.SiEExtendedConfigInfo _extendedInfo;
        public virtual bool BlankDbVisible
        {
            get { return _blankDbVisible; }
            set {
                if (_blankDbVisible != value)
                {
                    _blankDbVisible = value;
                    OnPropertyChanged(nameof( BlankDbVisible));
                }
            }
        }
        private bool _blankDbVisible;
        /// <summary>
        /// Always overwritten from m_ePatientDatabaseSelection, unlike the nullable database flags
        /// that follow.
        /// </summary>
        public virtual VelleVan.Consts.SiEDatabaseSelection PatientDatabaseSelection
        {
            get { return _patientDatabaseSelection; }
            set {
                if (_patientDatabaseSelection != value)
                {
                    _patientDatabaseSelection = value;
                    OnPropertyChanged(nameof( PatientDatabaseSelection));
                }
            }
        }
        private VelleVan.Consts.SiEDatabaseSelection _patientDatabaseSelection;
        public virtual bool IsEvvovikServerEnabled
        {
            get { return _isEvvovikServerEnabled; }
            set {
                if (_isEvvovikServerEnabled != value)
                {
                    _isEvvovikServerEnabled = value;
                    OnPropertyChanged(nameof( IsEvvovikServerEnabled));
                }
            }
        }
        private bool _isEvvovikServerEnabled;
        public virtual bool IsSidexisDBEnabled
        {
            get { return _isSidexisDBEnabled; }
            set {
                if (_isSidexisDBEnabled != value)
                {
                    _isSidexisDBEnabled = value;
                    OnPropertyChanged(nameof( IsSidexisDBEnabled));
                }
            }
        }
        private bool _isSidexisDBEnabled;
        public virtual bool IsAlternativeDBChecked
        {
            get { return _isAlternativeDBChecked; }
            set {
                if (_isAlternativeDBChecked != value)
                {
                    _isAlternativeDBChecked = value;
                    OnPropertyChanged(nameof( IsAlternativeDBChecked));
                }
            }
        }
        private bool _isAlternativeDBChecked;
        public virtual bool IsAlternativeDBEnabled
        {
            get { return _isAlternativeDBEnabled; }
            set {
                if (_isAlternativeDBEnabled != value)
                {
                    _isAlternativeDBEnabled = value;
                    OnPropertyChanged(nameof( IsAlternativeDBEnabled));
                }
            }
        }
        /// <summary>
        /// Starts as true while the other flags default to false, so this flag reads true until an
        /// update supplies m_tsIsAlternativeDBEnabled.
        /// </summary>
        private bool _isAlternativeDBEnabled = true;
        /// <summary>
        /// The guard compares references: assigning a different list instance raises
        /// PropertyChanged even when the contents are equal, while items added to or removed from
        /// the current instance raise nothing from this setter.
        /// </summary>
        public virtual List< VelleVan.Consts.SiSConfigServerInfo> ServerList
        {
            get { return _serverList; }
            set {
                if (_serverList != value)
                {
                    _serverList = value;
                    OnPropertyChanged(nameof( ServerList));
                }
            }
        }
        private List< VelleVan.Consts.SiSConfigServerInfo> _serverList;
        public virtual List< VelleVan.Consts.SiSConfigServerInfo> DatabaseList
        {
            get { return _databaseList; }
            set {
                if (_databaseList != value)
                {
                    _databaseList = value;
                    OnPropertyChanged(nameof( DatabaseList));
                }
            }
        }
        private List< VelleVan.Consts.SiSConfigServerInfo> _databaseList;
        /// <summary>
        /// Like the other paths, it is replaced only by a non-null string that IsIgnore does not
        /// flag, so it starts as null and keeps the last accepted path.
        /// </summary>
        public virtual string DefaultPathPatientDB
        {
            get { return _defaultPathPatientDB; }
            set {
                if (_defaultPathPatientDB != value)
                {
                    _defaultPathPatientDB = value;
                    OnPropertyChanged(nameof( DefaultPathPatientDB));
                }
            }
        }
        private string _defaultPathPatientDB;
        public virtual string DefaultPathBlankDB
        {
            get { return _defaultPathBlankDB; }
            set {
                if (_defaultPathBlankDB != value)
                {
                    _defaultPathBlankDB = value;
                    OnPropertyChanged(nameof( DefaultPathBlankDB));
                }
            }
        }
        private string _defaultPathBlankDB;
        public virtual string DefaultPathToolDB
        {
            get { return _defaultPathToolDB; }
            set {
                if (_defaultPathToolDB != value)
                {
                    _defaultPathToolDB = value;
                    OnPropertyChanged(nameof( DefaultPathToolDB));
                }
            }
        }
        private string _defaultPathToolDB;
        
      #region Additional class initialization
        /// <summary>
        /// Empty hook for extra setup that subclasses can override; nothing in this class calls it.
        /// </summary>
        protected virtual void Initialize()
        {
        }
      #endregion
        /// <summary>
        /// Assigns through the public setters one at a time, so each changed property fires its own
        /// PropertyChanged and a listener reacting mid-way can see some properties already
        /// refreshed and others not yet.
        /// </summary>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigOptionInfo updateInfo)
        {
            Option = updateInfo.m_eOption;
            IsDetailView = updateInfo.m_bIsDetailView;
            // A null nullable flag means no new value, and the property keeps what an earlier
            // update or a direct assignment set.
            if (updateInfo.m_boolValue != null)
            {
                BoolValue = updateInfo.m_boolValue.Value;
            }
            if (updateInfo.m_additionalBoolValue != null)
            {
                AdditionalBoolValue = updateInfo.m_additionalBoolValue.Value;
            }
            if (updateInfo.m_thirdBoolValue != null)
            {
                ThirdBoolValue = updateInfo.m_thirdBoolValue.Value;
            }
            // Null strings and strings that IsIgnore flags are skipped, which lets a sender leave
            // CustomData unchanged; this path therefore never sets it back to null.
            if (updateInfo.m_sCustomData != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sCustomData))
            {
                CustomData = updateInfo.m_sCustomData;
            }
            if (updateInfo.m_sCustomData2 != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sCustomData2))
            {
                CustomData2 = updateInfo.m_sCustomData2;
            }
            if (updateInfo.m_sCustomData3 != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sCustomData3))
            {
                CustomData3 = updateInfo.m_sCustomData3;
            }
            // These non-nullable fields are copied as they come, so the incoming values always
            // replace the current ones.
            DisabledConfigText = updateInfo.m_eDisabledConfigText;
            IsAttachedToSelection = updateInfo.m_bIsAttachedToSelection;
            CustomInt = updateInfo.m_uiCustomInt;
            CustomInt2 = updateInfo.m_uiCustomInt2;
            ExtendedInfo = updateInfo.m_eExtendedInfo;
            BlankDbVisible = updateInfo.m_bBlankDbVisible;
            PatientDatabaseSelection = updateInfo.m_ePatientDatabaseSelection;
            // The m_ts flags follow the same rule as the nullable bools above and override the
            // current value only when set.
            if (updateInfo.m_tsIsEvvovikServerEnabled != null)
            {
                IsEvvovikServerEnabled = updateInfo.m_tsIsEvvovikServerEnabled.Value;
            }
            if (updateInfo.m_tsIsSidexisDBEnabled != null)
            {
                IsSidexisDBEnabled = updateInfo.m_tsIsSidexisDBEnabled.Value;
            }
            if (updateInfo.m_tsIsAlternativeDBChecked != null)
            {
                IsAlternativeDBChecked = updateInfo.m_tsIsAlternativeDBChecked.Value;
            }
            if (updateInfo.m_tsIsAlternativeDBEnabled != null)
            {
                IsAlternativeDBEnabled = updateInfo.m_tsIsAlternativeDBEnabled.Value;
            }
            // Both lists are assigned as given, null included, so an update without lists clears
            // them.
            ServerList = updateInfo.m_ServerList;
            DatabaseList = updateInfo.m_DatabaseList;
            // The three default paths use the same string rule as CustomData, so an ignore-flagged
            // path leaves the previous path in place.
            if (updateInfo.m_sDefaultPathPatientDB != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDefaultPathPatientDB))
            {
                DefaultPathPatientDB = updateInfo.m_sDefaultPathPatientDB;
            }
            if (updateInfo.m_sDefaultPathBlankDB != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDefaultPathBlankDB))
            {
                DefaultPathBlankDB = updateInfo.m_sDefaultPathBlankDB;
            }
            if (updateInfo.m_sDefaultPathToolDB != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDefaultPathToolDB))
            {
                DefaultPathToolDB = updateInfo.m_sDefaultPathToolDB;
            }
            // Called last, so whatever the base OnUpdate does happens after this class's
            // properties have been refreshed.
            base.OnUpdate(updateInfo);
        }
    }
}
