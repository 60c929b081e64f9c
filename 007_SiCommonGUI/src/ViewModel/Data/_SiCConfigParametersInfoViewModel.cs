/*
 * Represents one configuration parameter as bindable properties: its identity, control type,
 * group, range, checked item, texts, lock state and item lists. OnUpdate refreshes them from a
 * SiSConfigParametersInfo. Plain setters raise PropertyChanged only when the value differs.
 * OnUpdate copies numeric, enum and list fields unconditionally, applies nullable flags only when
 * set, and applies strings only when they are non-null and not flagged by
 * SiSStringTemplates.IsIgnore. Two members are handled differently. RangeInfo is handed to
 * UpdateRangeInfo with the incoming range instead of being reassigned. The checked item is stored
 * in CheckedInfo and also fed into the CheckedInfoVM wrapper, which lasts as long as this object.
 */
using System.Collections.Generic;
using System.ComponentModel;

#region generated namespaces imports


#endregion

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Abstract; SiCConfigParametersInfoViewModel derives from it and calls Initialize from its
    /// constructor.
    /// </summary>
    public abstract class _SiCConfigParametersInfoViewModel
        : SiCGeneratedDataViewModelsListBase< VelleVan.Consts.SiSConfigParametersInfo>
    {
        /// <summary>
        /// Replaced only by a non-null identifier that IsIgnore does not flag; otherwise the
        /// existing UUID stays.
        /// </summary>
        public virtual string UUID
        {
            get { return _uUID; }
            set {
                if (_uUID != value)
                {
                    _uUID = value;
                    OnPropertyChanged(nameof( UUID));
                }
            }
        }
        private string _uUID;
        public virtual int ParamID
        {
            get { return _paramID; }
            set {
                if (_paramID != value)
                {
                    _paramID = value;
                    OnPropertyChanged(nameof( ParamID));
                }
            }
        }
        private int _paramID;
        /// <summary>
        /// No bounds check happens here: whatever m_currIndex holds, negative values included,
        /// becomes CurrIndex.
        /// </summary>
        public virtual int CurrIndex
        {
            get { return _currIndex; }
            set {
                if (_currIndex != value)
                {
                    _currIndex = value;
                    OnPropertyChanged(nameof( CurrIndex));
                }
            }
        }
        private int _currIndex;
        public virtual VelleVan.Consts.SiEConfigParameters Parameters
        {
            get { return _parameters; }
            set {
                if (_parameters != value)
                {
                    _parameters = value;
                    OnPropertyChanged(nameof( Parameters));
                }
            }
        }
        private VelleVan.Consts.SiEConfigParameters _parameters;
        public virtual VelleVan.Consts.SiEParameterControlType ControlType
        {
            get { return _controlType; }
            set {
                if (_controlType != value)
                {
                    _controlType = value;
                    OnPropertyChanged(nameof( ControlType));
                }
            }
        }
        private VelleVan.Consts.SiEParameterControlType _controlType;
        /// <summary>
        /// OnUpdate fills it from m_eParamterGroup on every update.
        /// </summary>
        public virtual VelleVan.Consts.SiEParameterGroup ParamterGroup
        {
            get { return _paramterGroup; }
            set {
                if (_paramterGroup != value)
                {
                    _paramterGroup = value;
                    OnPropertyChanged(nameof( ParamterGroup));
                }
            }
        }
        private VelleVan.Consts.SiEParameterGroup _paramterGroup;
        public virtual VelleVan.Consts.SiEParameterVisualValue ParameterVisualValue
        {
            get { return _parameterVisualValue; }
            set {
                if (_parameterVisualValue != value)
                {
                    _parameterVisualValue = value;
                    OnPropertyChanged(nameof( ParameterVisualValue));
                }
            }
        }
        private VelleVan.Consts.SiEParameterVisualValue _parameterVisualValue;
        /// <summary>
        /// OnUpdate never calls this setter; it passes the existing object to UpdateRangeInfo, so
        /// this setter raises PropertyChanged only when RangeInfo is assigned directly.
        /// </summary>
        public virtual VelleVan.Consts.SiSRangeInfo RangeInfo
        {
            get { return _rangeInfo; }
            set {
                if (_rangeInfo != value)
                {
                    _rangeInfo = value;
                    OnPropertyChanged(nameof( RangeInfo));
                }
            }
        }
        /// <summary>
        /// Created up front so that RangeInfo is not null when the first update passes it to
        /// UpdateRangeInfo.
        /// </summary>
        private VelleVan.Consts.SiSRangeInfo _rangeInfo = new VelleVan.Consts.SiSRangeInfo();
        /// <summary>
        /// Holds the raw checked item exactly as received; CheckedInfoVM is given the same value in
        /// the same update.
        /// </summary>
        public virtual VelleVan.Consts.SiSItemInfoBase CheckedInfo
        {
            get { return _checkedInfo; }
            set {
                if (_checkedInfo != value)
                {
                    _checkedInfo = value;
                    OnPropertyChanged(nameof( CheckedInfo));
                }
            }
        }
        private VelleVan.Consts.SiSItemInfoBase _checkedInfo;
        /// <summary>
        /// The private setter and inline initializer keep one wrapper instance for the object's
        /// lifetime, and OnUpdate feeds it through Update, so the instance that views bind to does
        /// not change.
        /// </summary>
        public virtual SiCGeneratedDataViewModelsBase< VelleVan.Consts.SiSItemInfoBase> CheckedInfoVM { get; private set; }
              = new SiCGeneratedDataViewModelsBase< VelleVan.Consts.SiSItemInfoBase>();
        public virtual string HelpText
        {
            get { return _helpText; }
            set {
                if (_helpText != value)
                {
                    _helpText = value;
                    OnPropertyChanged(nameof( HelpText));
                }
            }
        }
        private string _helpText;
        public virtual string Description
        {
            get { return _description; }
            set {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged(nameof( Description));
                }
            }
        }
        private string _description;
        public virtual bool NewParameterMode
        {
            get { return _newParameterMode; }
            set {
                if (_newParameterMode != value)
                {
                    _newParameterMode = value;
                    OnPropertyChanged(nameof( NewParameterMode));
                }
            }
        }
        private bool _newParameterMode;
        /// <summary>
        /// IsUnlocked, IsUnlockEnabled and IsUnlockable are each refreshed separately from their
        /// own nullable field, so one update can change any subset of the three.
        /// </summary>
        public virtual bool IsUnlocked
        {
            get { return _isUnlocked; }
            set {
                if (_isUnlocked != value)
                {
                    _isUnlocked = value;
                    OnPropertyChanged(nameof( IsUnlocked));
                }
            }
        }
        private bool _isUnlocked;
        public virtual bool IsUnlockEnabled
        {
            get { return _isUnlockEnabled; }
            set {
                if (_isUnlockEnabled != value)
                {
                    _isUnlockEnabled = value;
                    OnPropertyChanged(nameof( IsUnlockEnabled));
                }
            }
        }
        private bool _isUnlockEnabled;
        public virtual bool IsUnlockable
        {
            get { return _isUnlockable; }
            set {
                if (_isUnlockable != value)
                {
                    _isUnlockable = value;
                    OnPropertyChanged(nameof( IsUnlockable));
                }
            }
        }
        private bool _isUnlockable;
        /// <summary>
        /// Reference comparison: a new list instance notifies even when its ranges equal the old
        /// ones, and a null incoming list clears the property.
        /// </summary>
        public virtual List< VelleVan.Consts.SiSRangeInfo> RangeInfoList
        {
            get { return _rangeInfoList; }
            set {
                if (_rangeInfoList != value)
                {
                    _rangeInfoList = value;
                    OnPropertyChanged(nameof( RangeInfoList));
                }
            }
        }
        private List< VelleVan.Consts.SiSRangeInfo> _rangeInfoList;
        public virtual string Header
        {
            get { return _header; }
            set {
                if (_header != value)
                {
                    _header = value;
                    OnPropertyChanged(nameof( Header));
                }
            }
        }
        private string _header;
        public virtual bool CanBannerFullExpanded
        {
            get { return _canBannerFullExpanded; }
            set {
                if (_canBannerFullExpanded != value)
                {
                    _canBannerFullExpanded = value;
                    OnPropertyChanged(nameof( CanBannerFullExpanded));
                }
            }
        }
        private bool _canBannerFullExpanded;
        public virtual bool IsReadOnly
        {
            get { return _isReadOnly; }
            set {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    OnPropertyChanged(nameof( IsReadOnly));
                }
            }
        }
        private bool _isReadOnly;
        /// <summary>
        /// Only a non-null m_bIsResetToFactorySettings changes it, so it keeps its previous state
        /// across updates that leave the field null.
        /// </summary>
        public virtual bool IsResetToFactorySettings
        {
            get { return _isResetToFactorySettings; }
            set {
                if (_isResetToFactorySettings != value)
                {
                    _isResetToFactorySettings = value;
                    OnPropertyChanged(nameof( IsResetToFactorySettings));
                }
            }
        }
        private bool _isResetToFactorySettings;
        /// <summary>
        /// Same rule as RangeInfoList: assigned as received on every update, null included.
        /// </summary>
        public virtual List< VelleVan.Consts.SiSParameterListItemInfo> ItemInfoList
        {
            get { return _itemInfoList; }
            set {
                if (_itemInfoList != value)
                {
                    _itemInfoList = value;
                    OnPropertyChanged(nameof( ItemInfoList));
                }
            }
        }
        private List< VelleVan.Consts.SiSParameterListItemInfo> _itemInfoList;
        
      #region Additional class initialization
        /// <summary>
        /// Empty hook; SiCConfigParametersInfoViewModel calls it at the end of its constructor,
        /// after the base constructor and field initializers have run.
        /// </summary>
        protected virtual void Initialize()
        {
        }
      #endregion
        /// <summary>
        /// Copies the snapshot field by field through the setters, so each change notifies on its
        /// own and in the order shown.
        /// </summary>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigParametersInfo updateInfo)
        {
            // A null or IsIgnore-flagged UUID leaves the current identifier untouched rather than
            // clearing it.
            if (updateInfo.m_UUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_UUID))
            {
                UUID = updateInfo.m_UUID;
            }
            // Identity, index, enums and visual value are copied unconditionally; the incoming
            // values always replace the current ones.
            ParamID = updateInfo.m_ParamID;
            CurrIndex = updateInfo.m_currIndex;
            Parameters = updateInfo.m_eParameters;
            ControlType = updateInfo.m_eControlType;
            ParamterGroup = updateInfo.m_eParamterGroup;
            ParameterVisualValue = updateInfo.m_eParameterVisualValue;
            // RangeInfo is not reassigned here; the existing object and the incoming m_rangeInfo
            // both go to the static UpdateRangeInfo helper.
            SiCModelBasedViewModel< VelleVan.Consts.SiSItemInfoBase>.UpdateRangeInfo(RangeInfo, updateInfo.m_rangeInfo);
            // The same m_checkedInfo goes first to CheckedInfo, which notifies when the value
            // differs, and then to CheckedInfoVM.Update, so the property and the wrapper receive
            // the same item in one update.
            CheckedInfo = updateInfo.m_checkedInfo;
            CheckedInfoVM.Update(updateInfo.m_checkedInfo, true);
            // Help text, description and header each follow the string rule: they are changed only
            // when non-null and not flagged by IsIgnore.
            if (updateInfo.m_sHelpText != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sHelpText))
            {
                HelpText = updateInfo.m_sHelpText;
            }
            if (updateInfo.m_sDescription != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
            {
                Description = updateInfo.m_sDescription;
            }
            NewParameterMode = updateInfo.m_bNewParameterMode;
            // Each nullable lock flag updates its property only when it carries a value; for
            // example, null m_bIsUnlocked with IsUnlocked true leaves it true.
            if (updateInfo.m_bIsUnlocked != null)
            {
                IsUnlocked = updateInfo.m_bIsUnlocked.Value;
            }
            if (updateInfo.m_bIsUnlockEnabled != null)
            {
                IsUnlockEnabled = updateInfo.m_bIsUnlockEnabled.Value;
            }
            if (updateInfo.m_bIsUnlockable != null)
            {
                IsUnlockable = updateInfo.m_bIsUnlockable.Value;
            }
            RangeInfoList = updateInfo.m_RangeInfoList;
            if (updateInfo.m_sHeader != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sHeader))
            {
                Header = updateInfo.m_sHeader;
            }
            if (updateInfo.m_bCanBannerFullExpanded != null)
            {
                CanBannerFullExpanded = updateInfo.m_bCanBannerFullExpanded.Value;
            }
            // IsReadOnly uses the m_ts field but the same nullable rule.
            if (updateInfo.m_tsIsReadOnly != null)
            {
                IsReadOnly = updateInfo.m_tsIsReadOnly.Value;
            }
            if (updateInfo.m_bIsResetToFactorySettings != null)
            {
                IsResetToFactorySettings = updateInfo.m_bIsResetToFactorySettings.Value;
            }
            ItemInfoList = updateInfo.m_ItemInfoList;
            // Called last, so the base handling runs after every property above has been
            // refreshed.
            base.OnUpdate(updateInfo);
        }
    }
}
