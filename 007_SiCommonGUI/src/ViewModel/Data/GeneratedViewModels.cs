/*
 * Wraps several plain data records from VelleVan.Consts in bindable view models whose property
 * setters raise OnPropertyChanged only when a stored value actually differs. Each record type gets
 * an abstract class holding field storage and properties, plus a concrete class whose constructor
 * calls Initialize. Every abstract class except the CCT camera one defines an OnUpdate that copies
 * fields from an incoming record and then calls base.OnUpdate. It skips fields marked as "no
 * change" by a null, a string accepted by SiSStringTemplates.IsIgnore, a null nullable flag or an
 * enum sentinel. The concrete BlueCam and CCT classes also create slider models in Initialize and
 * feed each update's range data into them after the base update.
 */
using SiCommonResources;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace SiCommonGUI.ViewModel.Data
{
    #region SiCBlockInfo
    /// <summary>
    /// Abstract base class for auto-generated BlockInfoViewModel interacting with GUI elements.
    /// </summary>
    public abstract class _SiCBlockInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSBlockInfo>
    {
        // property storage
        int _iD;
        /// <summary>
        /// Like the other storage fields, these start at their type defaults (null strings, zero
        /// numbers, false flags, the zero enum member) until a setter or the first OnUpdate assigns
        /// them.
        /// </summary>
        string _name;
        string _blockCompanyName;
        string _blockMaterialName;
        int _attrs;
        bool _showCheckbox;
        bool _isChecked;
        string _imageID;
        bool _isRonde;
        /// <summary>
        /// OnUpdate skips the incoming icon when it casts to -1, so this field stays at the zero
        /// enum member until a record carries a value other than -1.
        /// </summary>
        VelleVan.Consts.SiEBlockStatusIcon _statusIcon;
        bool _isCompactViewItem;

        /// <summary>
        /// Get or set ID
        /// </summary>
        public virtual int ID 
        {
            // The getter returns the stored field directly; no value is computed or converted on
            // read.
            get => _iD;
            set
            {
                // Comparing before storing means an update that resends the same ID raises no
                // PropertyChanged, so bound controls are not refreshed for unchanged data; every
                // setter in this document uses the same guard.
                if (_iD != value)
                {
                    _iD = value;
                    // Using nameof keeps the event argument matched to the property name if the
                    // property is renamed; a literal string would silently stop matching and
                    // bindings would miss the change.
                    OnPropertyChanged(nameof(ID));
                }
            }
        }
        /// <summary>
        /// Get or set Name
        /// </summary>
        public virtual string Name 
        {
            get => _name;
            set
            {
                // For strings the != operator compares contents, so assigning an equal string
                // taken from a fresh record raises nothing; a change from null to text or back
                // does raise a notification.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }
        /// <summary>
        /// Get or set BlockCompanyName
        /// </summary>
        public virtual string BlockCompanyName 
        {
            get => _blockCompanyName;
            set
            {
                // Same content comparison as Name: a company name arriving again with the same
                // text does not notify listeners.
                if (_blockCompanyName != value)
                {
                    _blockCompanyName = value;
                    OnPropertyChanged(nameof(BlockCompanyName));
                }
            }
        }
        /// <summary>
        /// Get or set BlockMaterialName
        /// </summary>
        public virtual string BlockMaterialName 
        {
            get => _blockMaterialName;
            set
            {
                // The material name follows the same guarded pattern; only a different text or a
                // null change triggers OnPropertyChanged.
                if (_blockMaterialName != value)
                {
                    _blockMaterialName = value;
                    OnPropertyChanged(nameof(BlockMaterialName));
                }
            }
        }
        /// <summary>
        /// Get or set Attrs
        /// </summary>
        public virtual int Attrs 
        {
            get => _attrs;
            set
            {
                // Attrs is a plain int compared by value; OnUpdate writes it on every update, so
                // this guard is what keeps repeated identical records from raising events.
                if (_attrs != value)
                {
                    _attrs = value;
                    OnPropertyChanged(nameof(Attrs));
                }
            }
        }
        /// <summary>
        /// Get or set ShowCheckbox
        /// </summary>
        public virtual bool ShowCheckbox 
        {
            get => _showCheckbox;
            set
            {
                // Stored flag only; whether a checkbox actually appears depends on what binds to
                // ShowCheckbox.
                if (_showCheckbox != value)
                {
                    _showCheckbox = value;
                    OnPropertyChanged(nameof(ShowCheckbox));
                }
            }
        }
        /// <summary>
        /// Get or set IsChecked
        /// </summary>
        public virtual bool IsChecked 
        {
            get => _isChecked;
            set
            {
                // A two-way checkbox binding that writes back the value it just displayed passes
                // through this guard without raising a second notification, which avoids a
                // feedback loop of change events.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                }
            }
        }
        /// <summary>
        /// Get or set ImageID
        /// </summary>
        public virtual string ImageID 
        {
            get => _imageID;
            set
            {
                // ImageID is kept as text and compared by content; OnUpdate only writes it when
                // the record carries a usable string.
                if (_imageID != value)
                {
                    _imageID = value;
                    OnPropertyChanged(nameof(ImageID));
                }
            }
        }
        /// <summary>
        /// Get or set IsRonde
        /// </summary>
        public virtual bool IsRonde 
        {
            get => _isRonde;
            set
            {
                // IsRonde is stored as a plain bool here, while the record side carries it as a
                // nullable value that can mean "leave as is".
                if (_isRonde != value)
                {
                    _isRonde = value;
                    OnPropertyChanged(nameof(IsRonde));
                }
            }
        }
        /// <summary>
        /// Get or set StatusIcon
        /// </summary>
        public virtual VelleVan.Consts.SiEBlockStatusIcon StatusIcon 
        {
            get => _statusIcon;
            set
            {
                // Enum values compare by their underlying number, so only a different member
                // triggers OnPropertyChanged.
                if (_statusIcon != value)
                {
                    _statusIcon = value;
                    OnPropertyChanged(nameof(StatusIcon));
                }
            }
        }
        /// <summary>
        /// Get or set IsCompactViewItem
        /// </summary>
        public virtual bool IsCompactViewItem 
        {
            get => _isCompactViewItem;
            set
            {
                // The compact view flag follows the same guarded assignment and is only touched by
                // OnUpdate when the record's nullable field has a value.
                if (_isCompactViewItem != value)
                {
                    _isCompactViewItem = value;
                    OnPropertyChanged(nameof(IsCompactViewItem));
                }
            }
        }
        /// <summary>
        /// Unlike the other flags, this one starts true, so the block image is visible until a
        /// record explicitly carries false in m_tsIsBlockImageVisible.
        /// </summary>
        bool _isBlockImageVisible = true;
        /// <summary>
        /// Get or set IsBlockImageVisible
        /// </summary>
        public virtual bool IsBlockImageVisible 
        {
            get => _isBlockImageVisible;
            set
            {
                if (_isBlockImageVisible != value)
                {
                    // Because the default is true, the first update carrying true raises nothing;
                    // only a switch to false notifies listeners.
                    _isBlockImageVisible = value;
                    OnPropertyChanged(nameof(IsBlockImageVisible));
                }
            }
        }

        /// <summary>
        /// Initialize instance. This method is called from constructor.
        /// </summary>
        protected virtual void Initialize()
        {

        }


        /// <summary>
        /// Update the data with the inputted partial data object
        /// </summary>
        /// <param name="updateInfo">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSBlockInfo updateInfo)
        {
            // ID is copied unconditionally, so every update record must carry the real ID; a
            // record left at zero resets the property to zero.
            ID = updateInfo.nID;
            // A null name or one accepted by IsIgnore means "no change" and Name keeps its
            // previous value; only other strings overwrite it.
            if ((updateInfo.sName != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.sName))
            {
                Name = updateInfo.sName;
            }
            // Same skip rule as Name, applied independently, so a record can change the company
            // name while leaving the name and material untouched.
            if ((updateInfo.sBlockCompanyName != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.sBlockCompanyName))
            {
                BlockCompanyName = updateInfo.sBlockCompanyName;
            }
            if ((updateInfo.sBlockMaterialName != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.sBlockMaterialName))
            {
                BlockMaterialName = updateInfo.sBlockMaterialName;
            }
            // Attrs has no skip marker and is overwritten on every update, so a partial record
            // must still carry the current attribute value.
            Attrs = updateInfo.nAttrs;
            // The m_ts fields are nullable flags: null leaves the property unchanged, while true
            // or false is cast and assigned; the cast sits inside the null check so it never sees
            // null.
            if (updateInfo.m_tsShowCheckbox != null)
            {
                ShowCheckbox = (bool)updateInfo.m_tsShowCheckbox;
            }
            if (updateInfo.m_tsIsChecked != null)
            {
                IsChecked = (bool)updateInfo.m_tsIsChecked;
            }
            // ImageID uses the string skip rule, so an update cannot clear it to null; it can only
            // replace it with another usable string.
            if ((updateInfo.sImageID != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.sImageID))
            {
                ImageID = updateInfo.sImageID;
            }
            // Same nullable pattern under a different field prefix: a missing value keeps the
            // current IsRonde.
            if (updateInfo.m_isRonde != null)
            {
                IsRonde = (bool)updateInfo.m_isRonde;
            }
            // Minus one is the "no change" sentinel for the icon; any other value, zero included,
            // is assigned. Example: a record whose eStatusIcon casts to -1 keeps the icon shown
            // before.
            if ((int)updateInfo.eStatusIcon != -1)
            {
                StatusIcon = updateInfo.eStatusIcon;
            }
            // Compact view mode changes only when the record carries a value; otherwise the item
            // keeps its current layout flag.
            if (updateInfo.m_isCompactViewItem != null)
            {
                IsCompactViewItem = (bool)updateInfo.m_isCompactViewItem;
            }
            // A null here keeps the current visibility, which for a fresh instance is the true
            // default set on the field.
            if (updateInfo.m_tsIsBlockImageVisible != null)
            {
                IsBlockImageVisible = (bool)updateInfo.m_tsIsBlockImageVisible;
            }
            // The base class receives the record only after every property above has been
            // assigned, so whatever it does with updateInfo runs against the already updated
            // state.
            base.OnUpdate(updateInfo);
        }

    }
    /// <summary>
    /// Auto-generated BlockInfoViewModel interacting with GUI elements.
    /// </summary>
    public class SiCBlockInfoViewModel : _SiCBlockInfoViewModel
    {
        /// <summary>
        /// Initialize new instance
        /// </summary>
        public SiCBlockInfoViewModel()
        {
            // The concrete class, not the abstract one, calls Initialize, so the Initialize chain
            // of each instance runs from the constructor of its concrete type.
            Initialize();
        }
    }
    #endregion


    #region SiCBlockShadeColorInfo
    /// <summary>
    /// Abstract base class for auto-generated BlockShadeColorInfoViewModel interacting with GUI elements.
    /// </summary>
    public abstract class _SiCBlockShadeColorInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSBlockShadeColorInfo>
    {
        // property storage
        uint _shadeColorID;
        /// <summary>
        /// Both shade IDs are unsigned and are copied on every update without a sentinel, so zero
        /// is stored like any other value.
        /// </summary>
        uint _shadeGroupID;
        /// <summary>
        /// The colour name and hex string are the only shade fields an update can leave out.
        /// </summary>
        string _shadeColorName;
        string _shadeColorHEXRGB;

        /// <summary>
        /// Get or set ShadeColorID
        /// </summary>
        public virtual uint ShadeColorID 
        {
            get => _shadeColorID;
            set
            {
                // Unsigned comparison; a record resending the same colour ID causes no
                // notification.
                if (_shadeColorID != value)
                {
                    _shadeColorID = value;
                    OnPropertyChanged(nameof(ShadeColorID));
                }
            }
        }
        /// <summary>
        /// Get or set ShadeGroupID
        /// </summary>
        public virtual uint ShadeGroupID 
        {
            get => _shadeGroupID;
            set
            {
                // The group ID is guarded the same way and changes independently of the colour ID.
                if (_shadeGroupID != value)
                {
                    _shadeGroupID = value;
                    OnPropertyChanged(nameof(ShadeGroupID));
                }
            }
        }
        /// <summary>
        /// Get or set ShadeColorName
        /// </summary>
        public virtual string ShadeColorName 
        {
            get => _shadeColorName;
            set
            {
                // Content comparison of the colour name, as for all string properties here.
                if (_shadeColorName != value)
                {
                    _shadeColorName = value;
                    OnPropertyChanged(nameof(ShadeColorName));
                }
            }
        }
        /// <summary>
        /// Get or set ShadeColorHEXRGB
        /// </summary>
        public virtual string ShadeColorHEXRGB 
        {
            get => _shadeColorHEXRGB;
            set
            {
                // The hex string is stored exactly as received; nothing in this class checks its
                // format before bindings read it.
                if (_shadeColorHEXRGB != value)
                {
                    _shadeColorHEXRGB = value;
                    OnPropertyChanged(nameof(ShadeColorHEXRGB));
                }
            }
        }


        /// <summary>
        /// Initialize instance. This method is called from constructor.
        /// </summary>
        protected virtual void Initialize()
        {

        }


        /// <summary>
        /// Update the data with the inputted partial data object
        /// </summary>
        /// <param name="updateInfo">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSBlockShadeColorInfo updateInfo)
        {
            // ShadeColorID and ShadeGroupID are always overwritten, so a partial shade record must
            // still carry both current IDs.
            ShadeColorID = updateInfo.m_uiShadeColorID;
            ShadeGroupID = updateInfo.m_uiShadeGroupID;
            // A null or ignorable colour name keeps the previous name.
            if ((updateInfo.m_ShadeColorName != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_ShadeColorName))
            {
                ShadeColorName = updateInfo.m_ShadeColorName;
            }
            // Same skip rule for the hex string, evaluated separately from the name.
            if ((updateInfo.m_ShadeColorHEXRGB != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_ShadeColorHEXRGB))
            {
                ShadeColorHEXRGB = updateInfo.m_ShadeColorHEXRGB;
            }
            // Base update runs after all four shade properties are current.
            base.OnUpdate(updateInfo);
        }

    }
    /// <summary>
    /// Auto-generated BlockShadeColorInfoViewModel interacting with GUI elements.
    /// </summary>
    public class SiCBlockShadeColorInfoViewModel : _SiCBlockShadeColorInfoViewModel
    {
        /// <summary>
        /// Initialize new instance
        /// </summary>
        public SiCBlockShadeColorInfoViewModel()
        {
            // Runs the Initialize chain for the shade colour view model; the base Initialize is
            // empty.
            Initialize();
        }
    }
    #endregion


    #region SiCCaseInfo
    /// <summary>
    /// Abstract base class for auto-generated CaseInfoViewModel interacting with GUI elements.
    /// </summary>
    public abstract class _SiCCaseInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSCaseInfo>
    {
        // property storage
        string _casename;
        /// <summary>
        /// Stored and updated independently of Casename, so an update can change the error text
        /// without touching the name and vice versa.
        /// </summary>
        string _casenameError;
        /// <summary>
        /// The case identifiers and jaw GUIDs are plain strings; nothing here parses or validates
        /// them as GUIDs.
        /// </summary>
        string _caseID;
        string _archiveCaseGuid;
        string _gUID_UpperJaw;
        string _gUID_LowerJaw;
        string _time;
        string _modifiedAt;
        bool _payed;
        /// <summary>
        /// Tab and ProductType enums are overwritten on every update without a sentinel.
        /// </summary>
        VelleVan.Consts.SiETabName _tab;
        VelleVan.Consts.SiEProductType _productType;
        string _productName;
        string _productVersion;
        /// <summary>
        /// AcquireDevice is an int without a skip marker; OnUpdate copies it each time.
        /// </summary>
        int _acquireDevice;
        string _creationDate;
        bool _autoEdit;
        VelleVan.Consts.SiECaseInfoType _caseInfoType;
        string _videoLength;
        string _videoSize;
        string _pictureSize;
        string _mediaResolution;
        string _mediaType;
        bool _isLocked;
        bool _isUnlocking;
        bool _hasAdditionalInfo;
        string _toolTip;
        /// <summary>
        /// LoadPermission uses -1 as its "no change" value, so this field keeps the zero member
        /// until a record carries another value.
        /// </summary>
        VelleVan.Consts.SiECaseLoadPermission _loadPermission;
        /// <summary>
        /// Holds the list instance from m_aRestorationList rather than a copy, so changes made to
        /// that list through either reference are visible through the other.
        /// </summary>
        List<VelleVan.Consts.SiSCaseRestorationInfo> _restorationList;
        VelleVan.Consts.SiEExtendedLicense _extendedLicense;
        bool _isUnseen;

        /// <summary>
        /// Get or set Casename
        /// </summary>
        public virtual string Casename 
        {
            get => _casename;
            set
            {
                // Content comparison on the case name; the same name resent in an update raises
                // nothing.
                if (_casename != value)
                {
                    _casename = value;
                    OnPropertyChanged(nameof(Casename));
                }
            }
        }
        /// <summary>
        /// Get or set CasenameError
        /// </summary>
        public virtual string CasenameError 
        {
            get => _casenameError;
            set
            {
                // The error text notifies separately, so a view can react to it without reacting
                // to name changes.
                if (_casenameError != value)
                {
                    _casenameError = value;
                    OnPropertyChanged(nameof(CasenameError));
                }
            }
        }
        /// <summary>
        /// Get or set CaseID
        /// </summary>
        public virtual string CaseID 
        {
            get => _caseID;
            set
            {
                if (_caseID != value)
                {
                    _caseID = value;
                    OnPropertyChanged(nameof(CaseID));
                }
            }
        }
        /// <summary>
        /// Get or set ArchiveCaseGuid
        /// </summary>
        public virtual string ArchiveCaseGuid 
        {
            get => _archiveCaseGuid;
            set
            {
                if (_archiveCaseGuid != value)
                {
                    _archiveCaseGuid = value;
                    OnPropertyChanged(nameof(ArchiveCaseGuid));
                }
            }
        }
        /// <summary>
        /// Get or set GUID_UpperJaw
        /// </summary>
        public virtual string GUID_UpperJaw 
        {
            get => _gUID_UpperJaw;
            set
            {
                // Upper and lower jaw GUIDs have their own fields and notifications, so one can
                // change while the other stays.
                if (_gUID_UpperJaw != value)
                {
                    _gUID_UpperJaw = value;
                    OnPropertyChanged(nameof(GUID_UpperJaw));
                }
            }
        }
        /// <summary>
        /// Get or set GUID_LowerJaw
        /// </summary>
        public virtual string GUID_LowerJaw 
        {
            get => _gUID_LowerJaw;
            set
            {
                if (_gUID_LowerJaw != value)
                {
                    _gUID_LowerJaw = value;
                    OnPropertyChanged(nameof(GUID_LowerJaw));
                }
            }
        }
        /// <summary>
        /// Get or set Time
        /// </summary>
        public virtual string Time 
        {
            get => _time;
            set
            {
                // Time and ModifiedAt are stored as text; no date parsing or conversion happens in
                // this class.
                if (_time != value)
                {
                    _time = value;
                    OnPropertyChanged(nameof(Time));
                }
            }
        }
        /// <summary>
        /// Get or set ModifiedAt
        /// </summary>
        public virtual string ModifiedAt 
        {
            get => _modifiedAt;
            set
            {
                if (_modifiedAt != value)
                {
                    _modifiedAt = value;
                    OnPropertyChanged(nameof(ModifiedAt));
                }
            }
        }
        /// <summary>
        /// Get or set Payed
        /// </summary>
        public virtual bool Payed 
        {
            get => _payed;
            set
            {
                // Payed is overwritten by every update, so this guard only suppresses
                // notifications when the value is the same.
                if (_payed != value)
                {
                    _payed = value;
                    OnPropertyChanged(nameof(Payed));
                }
            }
        }
        /// <summary>
        /// Get or set Tab
        /// </summary>
        public virtual VelleVan.Consts.SiETabName Tab 
        {
            get => _tab;
            set
            {
                // Enum comparison by underlying value; switching to a different tab member raises
                // the event.
                if (_tab != value)
                {
                    _tab = value;
                    OnPropertyChanged(nameof(Tab));
                }
            }
        }
        /// <summary>
        /// Get or set ProductType
        /// </summary>
        public virtual VelleVan.Consts.SiEProductType ProductType 
        {
            get => _productType;
            set
            {
                if (_productType != value)
                {
                    _productType = value;
                    OnPropertyChanged(nameof(ProductType));
                }
            }
        }
        /// <summary>
        /// Get or set ProductName
        /// </summary>
        public virtual string ProductName 
        {
            get => _productName;
            set
            {
                if (_productName != value)
                {
                    _productName = value;
                    OnPropertyChanged(nameof(ProductName));
                }
            }
        }
        /// <summary>
        /// Get or set ProductVersion
        /// </summary>
        public virtual string ProductVersion 
        {
            get => _productVersion;
            set
            {
                if (_productVersion != value)
                {
                    _productVersion = value;
                    OnPropertyChanged(nameof(ProductVersion));
                }
            }
        }
        /// <summary>
        /// Get or set AcquireDevice
        /// </summary>
        public virtual int AcquireDevice 
        {
            get => _acquireDevice;
            set
            {
                // Integer comparison; the device value is copied from every record.
                if (_acquireDevice != value)
                {
                    _acquireDevice = value;
                    OnPropertyChanged(nameof(AcquireDevice));
                }
            }
        }
        /// <summary>
        /// Get or set CreationDate
        /// </summary>
        public virtual string CreationDate 
        {
            get => _creationDate;
            set
            {
                if (_creationDate != value)
                {
                    _creationDate = value;
                    OnPropertyChanged(nameof(CreationDate));
                }
            }
        }
        /// <summary>
        /// Get or set AutoEdit
        /// </summary>
        public virtual bool AutoEdit 
        {
            get => _autoEdit;
            set
            {
                // AutoEdit is tri-state on the record side; here it is a plain flag that keeps its
                // value when the record carries null.
                if (_autoEdit != value)
                {
                    _autoEdit = value;
                    OnPropertyChanged(nameof(AutoEdit));
                }
            }
        }
        /// <summary>
        /// Get or set CaseInfoType
        /// </summary>
        public virtual VelleVan.Consts.SiECaseInfoType CaseInfoType 
        {
            get => _caseInfoType;
            set
            {
                if (_caseInfoType != value)
                {
                    _caseInfoType = value;
                    OnPropertyChanged(nameof(CaseInfoType));
                }
            }
        }
        /// <summary>
        /// Get or set VideoLength
        /// </summary>
        public virtual string VideoLength 
        {
            get => _videoLength;
            set
            {
                if (_videoLength != value)
                {
                    _videoLength = value;
                    OnPropertyChanged(nameof(VideoLength));
                }
            }
        }
        /// <summary>
        /// Get or set VideoSize
        /// </summary>
        public virtual string VideoSize 
        {
            get => _videoSize;
            set
            {
                if (_videoSize != value)
                {
                    _videoSize = value;
                    OnPropertyChanged(nameof(VideoSize));
                }
            }
        }
        /// <summary>
        /// Get or set PictureSize
        /// </summary>
        public virtual string PictureSize 
        {
            get => _pictureSize;
            set
            {
                if (_pictureSize != value)
                {
                    _pictureSize = value;
                    OnPropertyChanged(nameof(PictureSize));
                }
            }
        }
        /// <summary>
        /// Get or set MediaResolution
        /// </summary>
        public virtual string MediaResolution 
        {
            get => _mediaResolution;
            set
            {
                if (_mediaResolution != value)
                {
                    _mediaResolution = value;
                    OnPropertyChanged(nameof(MediaResolution));
                }
            }
        }
        /// <summary>
        /// Get or set MediaType
        /// </summary>
        public virtual string MediaType 
        {
            get => _mediaType;
            set
            {
                if (_mediaType != value)
                {
                    _mediaType = value;
                    OnPropertyChanged(nameof(MediaType));
                }
            }
        }
        /// <summary>
        /// Get or set IsLocked
        /// </summary>
        public virtual bool IsLocked 
        {
            get => _isLocked;
            set
            {
                // The lock and unlock flags are separate properties, so a view can show a case as
                // locked and unlocking at the same time if both are set.
                if (_isLocked != value)
                {
                    _isLocked = value;
                    OnPropertyChanged(nameof(IsLocked));
                }
            }
        }
        /// <summary>
        /// Get or set IsUnlocking
        /// </summary>
        public virtual bool IsUnlocking 
        {
            get => _isUnlocking;
            set
            {
                if (_isUnlocking != value)
                {
                    _isUnlocking = value;
                    OnPropertyChanged(nameof(IsUnlocking));
                }
            }
        }
        /// <summary>
        /// Get or set HasAdditionalInfo
        /// </summary>
        public virtual bool HasAdditionalInfo 
        {
            get => _hasAdditionalInfo;
            set
            {
                if (_hasAdditionalInfo != value)
                {
                    _hasAdditionalInfo = value;
                    OnPropertyChanged(nameof(HasAdditionalInfo));
                }
            }
        }
        /// <summary>
        /// Get or set ToolTip
        /// </summary>
        public virtual string ToolTip 
        {
            get => _toolTip;
            set
            {
                if (_toolTip != value)
                {
                    _toolTip = value;
                    OnPropertyChanged(nameof(ToolTip));
                }
            }
        }
        /// <summary>
        /// Get or set LoadPermission
        /// </summary>
        public virtual VelleVan.Consts.SiECaseLoadPermission LoadPermission 
        {
            get => _loadPermission;
            set
            {
                if (_loadPermission != value)
                {
                    _loadPermission = value;
                    OnPropertyChanged(nameof(LoadPermission));
                }
            }
        }
        /// <summary>
        /// Get or set RestorationList
        /// </summary>
        public virtual List<VelleVan.Consts.SiSCaseRestorationInfo> RestorationList 
        {
            get => _restorationList;
            set
            {
                // For List the != operator compares references: a new list with equal contents
                // still raises a change, while adding items to the held list raises nothing.
                if (_restorationList != value)
                {
                    _restorationList = value;
                    OnPropertyChanged(nameof(RestorationList));
                }
            }
        }
        /// <summary>
        /// Get or set ExtendedLicense
        /// </summary>
        public virtual VelleVan.Consts.SiEExtendedLicense ExtendedLicense 
        {
            get => _extendedLicense;
            set
            {
                if (_extendedLicense != value)
                {
                    _extendedLicense = value;
                    OnPropertyChanged(nameof(ExtendedLicense));
                }
            }
        }
        /// <summary>
        /// Get or set IsUnseen
        /// </summary>
        public virtual bool IsUnseen 
        {
            get => _isUnseen;
            set
            {
                // IsUnseen changes only when a record carries a value for m_tsIsUnseen.
                if (_isUnseen != value)
                {
                    _isUnseen = value;
                    OnPropertyChanged(nameof(IsUnseen));
                }
            }
        }


        /// <summary>
        /// Initialize instance. This method is called from constructor.
        /// </summary>
        protected virtual void Initialize()
        {

        }


        /// <summary>
        /// Update the data with the inputted partial data object
        /// </summary>
        /// <param name="updateInfo">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSCaseInfo updateInfo)
        {
            // Eight string fields in a row follow the same rule: a null or IsIgnore-accepted value
            // leaves the property unchanged, anything else overwrites it.
            if ((updateInfo.m_sCasename != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sCasename))
            {
                Casename = updateInfo.m_sCasename;
            }
            if ((updateInfo.m_sCasenameError != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sCasenameError))
            {
                CasenameError = updateInfo.m_sCasenameError;
            }
            if ((updateInfo.m_sCaseID != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sCaseID))
            {
                CaseID = updateInfo.m_sCaseID;
            }
            if ((updateInfo.m_sArchiveCaseGuid != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sArchiveCaseGuid))
            {
                ArchiveCaseGuid = updateInfo.m_sArchiveCaseGuid;
            }
            if ((updateInfo.m_sGUID_UpperJaw != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sGUID_UpperJaw))
            {
                GUID_UpperJaw = updateInfo.m_sGUID_UpperJaw;
            }
            if ((updateInfo.m_sGUID_LowerJaw != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sGUID_LowerJaw))
            {
                GUID_LowerJaw = updateInfo.m_sGUID_LowerJaw;
            }
            if ((updateInfo.m_sTime != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sTime))
            {
                Time = updateInfo.m_sTime;
            }
            if ((updateInfo.m_sModifiedAt != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sModifiedAt))
            {
                ModifiedAt = updateInfo.m_sModifiedAt;
            }
            // Payed, Tab and ProductType have no "no change" marker and are overwritten every
            // time; a record that leaves them at default resets them to false and the zero enum
            // members.
            Payed = updateInfo.m_bPayed;
            Tab = updateInfo.m_eTab;
            ProductType = updateInfo.m_eProductType;
            // Product name and version go back to the string skip rule and may be left out of a
            // partial record.
            if ((updateInfo.m_sProductName != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sProductName))
            {
                ProductName = updateInfo.m_sProductName;
            }
            if ((updateInfo.m_ProductVersion != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_ProductVersion))
            {
                ProductVersion = updateInfo.m_ProductVersion;
            }
            // AcquireDevice is copied unconditionally; zero in the record becomes zero on the view
            // model.
            AcquireDevice = updateInfo.m_AcquireDevice;
            // CreationDate can be left out by sending null or an ignorable string.
            if ((updateInfo.m_CreationDate != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_CreationDate))
            {
                CreationDate = updateInfo.m_CreationDate;
            }
            // AutoEdit is only touched when the record carries a value; null keeps the previous
            // setting.
            if (updateInfo.m_bAutoEdit != null)
            {
                AutoEdit = (bool)updateInfo.m_bAutoEdit;
            }
            // CaseInfoType has no sentinel and is always overwritten.
            CaseInfoType = updateInfo.m_eCaseInfoType;
            // The five media strings that follow each use the string skip rule independently, so a
            // record can update only the fields it knows.
            if ((updateInfo.m_sVideoLength != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sVideoLength))
            {
                VideoLength = updateInfo.m_sVideoLength;
            }
            if ((updateInfo.m_sVideoSize != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sVideoSize))
            {
                VideoSize = updateInfo.m_sVideoSize;
            }
            if ((updateInfo.m_sPictureSize != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sPictureSize))
            {
                PictureSize = updateInfo.m_sPictureSize;
            }
            if ((updateInfo.m_sMediaResolution != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sMediaResolution))
            {
                MediaResolution = updateInfo.m_sMediaResolution;
            }
            if ((updateInfo.m_sMediaType != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sMediaType))
            {
                MediaType = updateInfo.m_sMediaType;
            }
            // The three lock related flags are nullable in the record; each is applied only when
            // present, so one can change without the others.
            if (updateInfo.m_tsIsLocked != null)
            {
                IsLocked = (bool)updateInfo.m_tsIsLocked;
            }
            if (updateInfo.m_tsIsUnlocking != null)
            {
                IsUnlocking = (bool)updateInfo.m_tsIsUnlocking;
            }
            if (updateInfo.m_tsHasAdditionalInfo != null)
            {
                HasAdditionalInfo = (bool)updateInfo.m_tsHasAdditionalInfo;
            }
            // The tooltip text is replaced only by a usable string; it cannot be cleared through
            // an update.
            if ((updateInfo.m_sToolTip != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sToolTip))
            {
                ToolTip = updateInfo.m_sToolTip;
            }
            // Minus one keeps the current permission; any other value, zero included, is applied.
            // Example: a record cast to -1 leaves LoadPermission as it was.
            if ((int)updateInfo.m_eLoadPermission != -1)
            {
                LoadPermission = updateInfo.m_eLoadPermission;
            }
            // RestorationList is assigned even when the record carries null, which clears it on
            // the view model; there is no keep case for the list.
            RestorationList = updateInfo.m_aRestorationList;
            // ExtendedLicense is overwritten on every update without a sentinel.
            ExtendedLicense = updateInfo.m_eExtendedLicense;
            // IsUnseen follows the nullable flag rule, so null keeps the current state.
            if (updateInfo.m_tsIsUnseen != null)
            {
                IsUnseen = (bool)updateInfo.m_tsIsUnseen;
            }
            // The base class receives the case record after all properties above are current.
            base.OnUpdate(updateInfo);
        }

    }
    /// <summary>
    /// Auto-generated CaseInfoViewModel interacting with GUI elements.
    /// </summary>
    public class SiCCaseInfoViewModel : _SiCCaseInfoViewModel
    {
        /// <summary>
        /// Initialize new instance
        /// </summary>
        public SiCCaseInfoViewModel()
        {
            // Runs the Initialize chain for the case view model; the base Initialize is empty.
            Initialize();
        }
    }
    #endregion


    #region SiCCerecGuideTypeInfo
    /// <summary>
    /// Abstract base class for auto-generated CerecGuideTypeInfoViewModel interacting with GUI elements.
    /// </summary>
    public abstract class _SiCCerecGuideTypeInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSCerecGuideTypeInfo>
    {
        // property storage
        VelleVan.Consts.SiECerecGuideType _cerecGuideType;

        /// <summary>
        /// Get or set CerecGuideType
        /// </summary>
        public virtual VelleVan.Consts.SiECerecGuideType CerecGuideType 
        {
            // Getter returns the stored guide type directly.
            get => _cerecGuideType;
            set
            {
                // Only a different enum member raises a notification.
                if (_cerecGuideType != value)
                {
                    _cerecGuideType = value;
                    OnPropertyChanged(nameof(CerecGuideType));
                }
            }
        }


        /// <summary>
        /// Initialize instance. This method is called from constructor.
        /// </summary>
        protected virtual void Initialize()
        {

        }


        /// <summary>
        /// Update the data with the inputted partial data object
        /// </summary>
        /// <param name="updateInfo">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSCerecGuideTypeInfo updateInfo)
        {
            // Here the sentinel is zero rather than -1: a zero enum value keeps the current
            // CerecGuideType, so the zero member can only be applied by setting the property
            // directly, not through an update.
            if (updateInfo.m_eCerecGuideType !=0)
            {
                CerecGuideType = updateInfo.m_eCerecGuideType;
            }
            // Base update runs whether or not the guide type was applied.
            base.OnUpdate(updateInfo);
        }
    }
    /// <summary>
    /// Auto-generated CerecGuideTypeInfoViewModel interacting with GUI elements.
    /// </summary>
    public class SiCCerecGuideTypeInfoViewModel : _SiCCerecGuideTypeInfoViewModel
    {
        /// <summary>
        /// Initialize new instance
        /// </summary>
        public SiCCerecGuideTypeInfoViewModel()
        {
            // Runs the Initialize chain for the guide type view model.
            Initialize();
        }
    }
    #endregion


    #region SiCConfigArchiveInfo
    /// <summary>
    /// Abstract base class for auto-generated ConfigArchiveInfoViewModel interacting with GUI elements.
    /// </summary>
    public abstract class _SiCConfigArchiveInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSConfigArchiveInfo>
    {
        // property storage
        string _archivePath;
        /// <summary>
        /// The three rule numbers are plain ints copied on every update; nothing here checks their
        /// range.
        /// </summary>
        int _deleteBlankRule;
        int _deleteItemRule;
        int _moveToArchiveRule;
        /// <summary>
        /// The activity flags are always overwritten by OnUpdate, unlike MoveMilledToArchive, which
        /// is tri-state on the record.
        /// </summary>
        bool _isDeleteBlanksActive;
        bool _isDeleteItemsActive;
        bool _isMoveToArchiveActive;
        bool _moveMilledToArchive;

        /// <summary>
        /// Get or set ArchivePath
        /// </summary>
        public virtual string ArchivePath 
        {
            get => _archivePath;
            set
            {
                // Archive path text is compared by content; resending the same path raises
                // nothing.
                if (_archivePath != value)
                {
                    _archivePath = value;
                    OnPropertyChanged(nameof(ArchivePath));
                }
            }
        }
        /// <summary>
        /// Get or set DeleteBlankRule
        /// </summary>
        public virtual int DeleteBlankRule 
        {
            get => _deleteBlankRule;
            set
            {
                // Integer guard; a different rule number notifies, an equal one does not.
                if (_deleteBlankRule != value)
                {
                    _deleteBlankRule = value;
                    OnPropertyChanged(nameof(DeleteBlankRule));
                }
            }
        }
        /// <summary>
        /// Get or set DeleteItemRule
        /// </summary>
        public virtual int DeleteItemRule 
        {
            get => _deleteItemRule;
            set
            {
                if (_deleteItemRule != value)
                {
                    _deleteItemRule = value;
                    OnPropertyChanged(nameof(DeleteItemRule));
                }
            }
        }
        /// <summary>
        /// Get or set MoveToArchiveRule
        /// </summary>
        public virtual int MoveToArchiveRule 
        {
            get => _moveToArchiveRule;
            set
            {
                if (_moveToArchiveRule != value)
                {
                    _moveToArchiveRule = value;
                    OnPropertyChanged(nameof(MoveToArchiveRule));
                }
            }
        }
        /// <summary>
        /// Get or set IsDeleteBlanksActive
        /// </summary>
        public virtual bool IsDeleteBlanksActive 
        {
            get => _isDeleteBlanksActive;
            set
            {
                // Flag guard; each activity flag notifies independently.
                if (_isDeleteBlanksActive != value)
                {
                    _isDeleteBlanksActive = value;
                    OnPropertyChanged(nameof(IsDeleteBlanksActive));
                }
            }
        }
        /// <summary>
        /// Get or set IsDeleteItemsActive
        /// </summary>
        public virtual bool IsDeleteItemsActive 
        {
            get => _isDeleteItemsActive;
            set
            {
                if (_isDeleteItemsActive != value)
                {
                    _isDeleteItemsActive = value;
                    OnPropertyChanged(nameof(IsDeleteItemsActive));
                }
            }
        }
        /// <summary>
        /// Get or set IsMoveToArchiveActive
        /// </summary>
        public virtual bool IsMoveToArchiveActive 
        {
            get => _isMoveToArchiveActive;
            set
            {
                if (_isMoveToArchiveActive != value)
                {
                    _isMoveToArchiveActive = value;
                    OnPropertyChanged(nameof(IsMoveToArchiveActive));
                }
            }
        }
        /// <summary>
        /// Get or set MoveMilledToArchive
        /// </summary>
        public virtual bool MoveMilledToArchive 
        {
            get => _moveMilledToArchive;
            set
            {
                // Changed only when the record carries a value for m_tsMoveMilledToArchive.
                if (_moveMilledToArchive != value)
                {
                    _moveMilledToArchive = value;
                    OnPropertyChanged(nameof(MoveMilledToArchive));
                }
            }
        }


        /// <summary>
        /// Initialize instance. This method is called from constructor.
        /// </summary>
        protected virtual void Initialize()
        {

        }


        /// <summary>
        /// Update the data with the inputted partial data object
        /// </summary>
        /// <param name="updateInfo">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigArchiveInfo updateInfo)
        {
            // A null or ignorable archive path keeps the previous path.
            if ((updateInfo.m_sArchivePath != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sArchivePath))
            {
                ArchivePath = updateInfo.m_sArchivePath;
            }
            // The three rule numbers and the three activity flags have no skip marker; each update
            // overwrites all six, so a record meant to change one must repeat the current values
            // of the others.
            DeleteBlankRule = updateInfo.m_iDeleteBlankRule;
            DeleteItemRule = updateInfo.m_iDeleteItemRule;
            MoveToArchiveRule = updateInfo.m_iMoveToArchiveRule;
            IsDeleteBlanksActive = updateInfo.m_bIsDeleteBlanksActive;
            IsDeleteItemsActive = updateInfo.m_bIsDeleteItemsActive;
            IsMoveToArchiveActive = updateInfo.m_bIsMoveToArchiveActive;
            // MoveMilledToArchive is the only archive setting a record can leave out, by sending
            // null.
            if (updateInfo.m_tsMoveMilledToArchive != null)
            {
                MoveMilledToArchive = (bool)updateInfo.m_tsMoveMilledToArchive;
            }
            // Base update runs after all archive properties are current.
            base.OnUpdate(updateInfo);
        }

    }
    /// <summary>
    /// Auto-generated ConfigArchiveInfoViewModel interacting with GUI elements.
    /// </summary>
    public class SiCConfigArchiveInfoViewModel : _SiCConfigArchiveInfoViewModel
    {
        /// <summary>
        /// Initialize new instance
        /// </summary>
        public SiCConfigArchiveInfoViewModel()
        {
            // Runs the Initialize chain for the archive settings view model.
            Initialize();
        }
    }
    #endregion


    #region SiCConfigBlueCamInfo
    /// <summary>
    /// Abstract base class for auto-generated ConfigBlueCamInfoViewModel interacting with GUI elements.
    /// </summary>
    public abstract class _SiCConfigBlueCamInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSConfigBlueCamInfo>
    {
        // property storage
        string _description;
        /// <summary>
        /// Created up front so the first OnUpdate has an existing object to pass to UpdateRangeInfo
        /// together with the incoming range.
        /// </summary>
        VelleVan.Consts.SiSRangeInfo _acquisitionMode = new VelleVan.Consts.SiSRangeInfo();
        /// <summary>
        /// Both camera flags are nullable on the record side and stay unchanged when the record
        /// carries null.
        /// </summary>
        bool _deleteAutomatically;
        bool _registerWithAll;

        /// <summary>
        /// Get or set Description
        /// </summary>
        public virtual string Description 
        {
            get => _description;
            set
            {
                // Content comparison on the description text.
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }
        /// <summary>
        /// Get or set AcquisitionMode
        /// </summary>
        public virtual VelleVan.Consts.SiSRangeInfo AcquisitionMode 
        {
            get => _acquisitionMode;
            set
            {
                // Guarded assignment used when the whole range object is replaced through the
                // setter; OnUpdate does not call this setter.
                if (_acquisitionMode != value)
                {
                    _acquisitionMode = value;
                    OnPropertyChanged(nameof(AcquisitionMode));
                }
            }
        }
        /// <summary>
        /// Get or set DeleteAutomatically
        /// </summary>
        public virtual bool DeleteAutomatically 
        {
            get => _deleteAutomatically;
            set
            {
                // Flag guard; only a different value notifies.
                if (_deleteAutomatically != value)
                {
                    _deleteAutomatically = value;
                    OnPropertyChanged(nameof(DeleteAutomatically));
                }
            }
        }
        /// <summary>
        /// Get or set RegisterWithAll
        /// </summary>
        public virtual bool RegisterWithAll 
        {
            get => _registerWithAll;
            set
            {
                if (_registerWithAll != value)
                {
                    _registerWithAll = value;
                    OnPropertyChanged(nameof(RegisterWithAll));
                }
            }
        }


        /// <summary>
        /// Initialize instance. This method is called from constructor.
        /// </summary>
        protected virtual void Initialize()
        {

        }


        /// <summary>
        /// Update the data with the inputted partial data object
        /// </summary>
        /// <param name="updateInfo">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigBlueCamInfo updateInfo)
        {
            if ((updateInfo.m_sDescription != null) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
            {
                Description = updateInfo.m_sDescription;
            }
            // The range is handed to UpdateRangeInfo with the current AcquisitionMode object
            // instead of being assigned, so this line does not call the AcquisitionMode setter.
            UpdateRangeInfo(AcquisitionMode, updateInfo.m_AcquisitionMode);
            // DeleteAutomatically changes only when the record carries a value.
            if (updateInfo.m_deleteAutomatically != null)
            {
                DeleteAutomatically = (bool)updateInfo.m_deleteAutomatically;
            }
            // RegisterWithAll follows the same nullable rule.
            if (updateInfo.m_registerWithAll != null)
            {
                RegisterWithAll = (bool)updateInfo.m_registerWithAll;
            }
            // Base update runs after description, range and flags are handled.
            base.OnUpdate(updateInfo);
        }

    }
    /// <summary>
    /// Auto-generated ConfigBlueCamInfoViewModel interacting with GUI elements.
    /// </summary>
    public class SiCConfigBlueCamInfoViewModel : _SiCConfigBlueCamInfoViewModel
    {
        /// <summary>
        /// Slider model for the acquisition range; it is created in Initialize, so it is null only
        /// before the constructor has run Initialize.
        /// </summary>
        SiCommonGUI.Controls.SiCSliderModel _acquisitionModeSliderModel;

        /// <summary>
        /// Initialize new instance
        /// </summary>
        public SiCConfigBlueCamInfoViewModel()
        {
            // Runs the overridden Initialize below, which creates the slider model before any
            // update can arrive.
            Initialize();
        }

        /// <summary>
        /// Get the slider model of the acquisition mode
        /// </summary>
        public SiCommonGUI.Controls.SiCSliderModel AcquisitionModeSliderModel => _acquisitionModeSliderModel;

        /// <summary>
        /// Initialize instance and create the slider model.
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize runs first so anything the base sets up is in place before the
            // slider model is created.
            base.Initialize();
            _acquisitionModeSliderModel = new SiCommonGUI.Controls.SiCSliderModel();
        }

        /// <summary>
        /// Update the data and pass the acquisition mode on to the slider model
        /// </summary>
        /// <param name="data">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigBlueCamInfo data)
        {
            // The base update runs first, so all properties are current before the slider model
            // receives the same range record.
            base.OnUpdate(data);
            // Going through the SiIDataMerger interface variable reaches its Update method even
            // when the slider model implements it explicitly.
            FenraNo.Base.SiIDataMerger sliderMerger = AcquisitionModeSliderModel;
            // The slider model receives the raw range from the record, so it and AcquisitionMode
            // are both fed from the same update.
            sliderMerger.Update(data.m_AcquisitionMode);
        }
    }
    #endregion


    #region SiCConfigCCTCamInfo
    /// <summary>
    /// Abstract base class for auto-generated ConfigCCTCamInfoViewModel interacting with GUI elements.
    /// </summary>
    public abstract partial class _SiCConfigCCTCamInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSConfigCCTCamInfo>
    {
        // property storage
        string _holderID;
        /// <summary>
        /// Aperture, ISO and related numbers are plain ints; nothing in this class checks their
        /// ranges.
        /// </summary>
        int _aperture;
        string _shutterCount;
        bool _licenseAvailable;
        int _acquiredImages;
        VelleVan.Consts.SiECamFlipInfo _flipInfo;
        bool _invertColor;
        VelleVan.Consts.SiERotate90DegreeInfo _rotate90;
        VelleVan.Consts.SiEProportionInfo _proportion;
        /// <summary>
        /// Visibility and enabled state of the camera settings are separate flags with separate
        /// notifications.
        /// </summary>
        bool _isVisable;
        bool _isEnabled;
        int _iSO;
        int _iSORange;
        string _wordingCalibration;
        int _recommendedAperture;
        /// <summary>
        /// The precalculation switch and its delay are independent properties; the delay keeps its
        /// value while the switch is off.
        /// </summary>
        bool _precalcAcquisitionOn;
        int _precalcAcquisitionDelay;
        /// <summary>
        /// CustomSoundPath and CustomSoundText are read by the concrete class's OnUpdate to decide
        /// whether to reload the custom sound.
        /// </summary>
        string _customSoundPath;
        string _customSoundText;
        string _nominalRecoPath;

        /// <summary>
        /// Get or set HolderID
        /// </summary>
        public virtual string HolderID 
        {
            get => _holderID;
            set
            {
                if (_holderID != value)
                {
                    _holderID = value;
                    OnPropertyChanged(nameof(HolderID));
                }
            }
        }
        /// <summary>
        /// Get or set Aperture
        /// </summary>
        public virtual int Aperture 
        {
            get => _aperture;
            set
            {
                // Integer guard; resending the same aperture raises nothing.
                if (_aperture != value)
                {
                    _aperture = value;
                    OnPropertyChanged(nameof(Aperture));
                }
            }
        }
        /// <summary>
        /// Get or set ShutterCount
        /// </summary>
        public virtual string ShutterCount 
        {
            get => _shutterCount;
            set
            {
                // The shutter count is kept as text, not as a number, so it is compared by
                // content.
                if (_shutterCount != value)
                {
                    _shutterCount = value;
                    OnPropertyChanged(nameof(ShutterCount));
                }
            }
        }
        /// <summary>
        /// Get or set LicenseAvailable
        /// </summary>
        public virtual bool LicenseAvailable 
        {
            get => _licenseAvailable;
            set
            {
                if (_licenseAvailable != value)
                {
                    _licenseAvailable = value;
                    OnPropertyChanged(nameof(LicenseAvailable));
                }
            }
        }
        /// <summary>
        /// Get or set AcquiredImages
        /// </summary>
        public virtual int AcquiredImages 
        {
            get => _acquiredImages;
            set
            {
                if (_acquiredImages != value)
                {
                    _acquiredImages = value;
                    OnPropertyChanged(nameof(AcquiredImages));
                }
            }
        }
        /// <summary>
        /// Get or set FlipInfo
        /// </summary>
        public virtual VelleVan.Consts.SiECamFlipInfo FlipInfo 
        {
            get => _flipInfo;
            set
            {
                // Enum comparison on the flip setting; only a different member notifies.
                if (_flipInfo != value)
                {
                    _flipInfo = value;
                    OnPropertyChanged(nameof(FlipInfo));
                }
            }
        }
        /// <summary>
        /// Get or set InvertColor
        /// </summary>
        public virtual bool InvertColor 
        {
            get => _invertColor;
            set
            {
                if (_invertColor != value)
                {
                    _invertColor = value;
                    OnPropertyChanged(nameof(InvertColor));
                }
            }
        }
        /// <summary>
        /// Get or set Rotate90
        /// </summary>
        public virtual VelleVan.Consts.SiERotate90DegreeInfo Rotate90 
        {
            get => _rotate90;
            set
            {
                // Rotation setting uses the same enum guard.
                if (_rotate90 != value)
                {
                    _rotate90 = value;
                    OnPropertyChanged(nameof(Rotate90));
                }
            }
        }
        /// <summary>
        /// Get or set Proportion
        /// </summary>
        public virtual VelleVan.Consts.SiEProportionInfo Proportion 
        {
            get => _proportion;
            set
            {
                if (_proportion != value)
                {
                    _proportion = value;
                    OnPropertyChanged(nameof(Proportion));
                }
            }
        }
        /// <summary>
        /// Get or set IsVisable
        /// </summary>
        public virtual bool IsVisable 
        {
            get => _isVisable;
            set
            {
                if (_isVisable != value)
                {
                    _isVisable = value;
                    OnPropertyChanged(nameof(IsVisable));
                }
            }
        }
        /// <summary>
        /// Get or set IsEnabled
        /// </summary>
        public virtual bool IsEnabled 
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }
        /// <summary>
        /// Get or set ISO
        /// </summary>
        public virtual int ISO 
        {
            get => _iSO;
            set
            {
                // ISO and ISORange are separate ints; the setter does not keep ISO within
                // ISORange.
                if (_iSO != value)
                {
                    _iSO = value;
                    OnPropertyChanged(nameof(ISO));
                }
            }
        }
        /// <summary>
        /// Get or set ISORange
        /// </summary>
        public virtual int ISORange 
        {
            get => _iSORange;
            set
            {
                if (_iSORange != value)
                {
                    _iSORange = value;
                    OnPropertyChanged(nameof(ISORange));
                }
            }
        }
        /// <summary>
        /// Get or set WordingCalibration
        /// </summary>
        public virtual string WordingCalibration 
        {
            get => _wordingCalibration;
            set
            {
                if (_wordingCalibration != value)
                {
                    _wordingCalibration = value;
                    OnPropertyChanged(nameof(WordingCalibration));
                }
            }
        }
        /// <summary>
        /// Get or set RecommendedAperture
        /// </summary>
        public virtual int RecommendedAperture 
        {
            get => _recommendedAperture;
            set
            {
                // The recommended aperture is stored separately from Aperture and does not change
                // it.
                if (_recommendedAperture != value)
                {
                    _recommendedAperture = value;
                    OnPropertyChanged(nameof(RecommendedAperture));
                }
            }
        }
        /// <summary>
        /// Get or set VolumeLevel
        /// </summary>
        public virtual VelleVan.Consts.SiSRangeInfo VolumeLevel 
        {
            // The volume range is exposed here and also through VolumeLevelSliderModel in the
            // concrete class, which is fed from the record's m_VolumeLevel on each update.
            get => _volumeLevel;
            set
            {
                // Guarded assignment used when the whole volume range object is replaced.
                if (_volumeLevel != value)
                {
                    _volumeLevel = value;
                    OnPropertyChanged(nameof(VolumeLevel));
                }
            }
        }
        /// <summary>
        /// Get or set PrecalcAcquisitionOn
        /// </summary>
        public virtual bool PrecalcAcquisitionOn 
        {
            get => _precalcAcquisitionOn;
            set
            {
                if (_precalcAcquisitionOn != value)
                {
                    _precalcAcquisitionOn = value;
                    OnPropertyChanged(nameof(PrecalcAcquisitionOn));
                }
            }
        }
        /// <summary>
        /// Get or set PrecalcAcquisitionDelay
        /// </summary>
        public virtual int PrecalcAcquisitionDelay 
        {
            get => _precalcAcquisitionDelay;
            set
            {
                // Integer guard for the delay; an equal value raises nothing.
                if (_precalcAcquisitionDelay != value)
                {
                    _precalcAcquisitionDelay = value;
                    OnPropertyChanged(nameof(PrecalcAcquisitionDelay));
                }
            }
        }
        /// <summary>
        /// Get or set CustomSoundPath
        /// </summary>
        public virtual string CustomSoundPath 
        {
            get => _customSoundPath;
            set
            {
                if (_customSoundPath != value)
                {
                    _customSoundPath = value;
                    OnPropertyChanged(nameof(CustomSoundPath));
                }
            }
        }
        /// <summary>
        /// Get or set CustomSoundText
        /// </summary>
        public virtual string CustomSoundText 
        {
            get => _customSoundText;
            set
            {
                // The custom sound text is compared by content; the concrete OnUpdate uses a
                // change here as one trigger to reload the sound.
                if (_customSoundText != value)
                {
                    _customSoundText = value;
                    OnPropertyChanged(nameof(CustomSoundText));
                }
            }
        }
        /// <summary>
        /// Get or set NominalRecoPath
        /// </summary>
        public virtual string NominalRecoPath 
        {
            get => _nominalRecoPath;
            set
            {
                // Reconstruction path text, compared by content like the other paths.
                if (_nominalRecoPath != value)
                {
                    _nominalRecoPath = value;
                    OnPropertyChanged(nameof(NominalRecoPath));
                }
            }
        }


        /// <summary>
        /// Initialize instance. This method is called from constructor.
        /// </summary>
        protected virtual void Initialize()
        {

        }

    }
    /// <summary>
    /// Auto-generated ConfigCCTCamInfoViewModel interacting with GUI elements.
    /// </summary>
    public partial class SiCConfigCCTCamInfoViewModel : _SiCConfigCCTCamInfoViewModel
    {
        /// <summary>
        /// Slider model for the volume level; created in Initialize and updated after each base
        /// update.
        /// </summary>
        SiCommonGUI.Controls.SiCSliderModel _volumeLevelSliderModel;

        /// <summary>
        /// Initialize new instance
        /// </summary>
        public SiCConfigCCTCamInfoViewModel()
        {
            // Runs the overridden Initialize, so the slider model exists before any OnUpdate call.
            Initialize();
        }

        /// <summary>
        /// Get the slider model of the volume level
        /// </summary>
        public SiCommonGUI.Controls.SiCSliderModel VolumeLevelSliderModel => _volumeLevelSliderModel;

        /// <summary>
        /// Initialize instance and create the slider model.
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize first, then the slider model, matching the order used by the BlueCam
            // view model.
            base.Initialize();
            _volumeLevelSliderModel = new SiCommonGUI.Controls.SiCSliderModel();
        }

        /// <summary>
        /// Update the data, pass the volume level on to the slider model and
        /// reload the custom sound when it has changed
        /// </summary>
        /// <param name="data">partial data to assign</param>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigCCTCamInfo data)
        {
            // The pending sound path and the text are captured before the base update overwrites
            // them; the reload decision below compares against these snapshots.
            string previousNewCustomSoundPath = NewCustomSoundPath;
            string previousCustomSoundText = CustomSoundText;
            // Applies the record to all properties, including NewCustomSoundPath and
            // CustomSoundText, before the checks below read them.
            base.OnUpdate(data);
            FenraNo.Base.SiIDataMerger sliderMerger = VolumeLevelSliderModel;
            // The volume slider receives the record's range right after the base update, so it
            // reflects the same update as the properties.
            sliderMerger.Update(data.m_VolumeLevel);
            // A reload is considered only when no new sound path is pending and a custom sound
            // text exists; with an empty text nothing is loaded.
            if (string.IsNullOrEmpty(NewCustomSoundPath) && !string.IsNullOrEmpty(CustomSoundText))
            {
                // Reload when the text changed in this update, or when a path was pending before
                // and is empty now. Example: text stays A while the pending path goes from x to
                // empty, so the second test reloads; text goes A to B with no path, so the first
                // test reloads; text stays A with no path before or after, so nothing loads.
                if (CustomSoundText != previousCustomSoundText || !string.IsNullOrEmpty(previousNewCustomSoundPath))
                {
                    // Directory and file name are joined with plain string concatenation, so any
                    // separator between them must already be part of one of the two values.
                    string soundFile = CustomSoundDirectory + CustomSoundFilename;
                    // The sound is loaded through the shared SiCSoundController instance, so every
                    // view model that reaches this line uses the same sound controller.
                    SiCommonGUI.Media.SiCSoundController.Instance.LoadCameraVolumeLevelCCTCustomSound(soundFile);
                }
            }
        }
    }
    #endregion


} // end of namespace SiCommonGUI.ViewModel.Data
