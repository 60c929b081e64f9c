/*
 * Holds the bindable state of one stack-job row. Each value lives in a private backing field and
 * is exposed through a virtual property whose setter stores the value and calls OnPropertyChanged
 * with the property's name, but only when the new value differs from the stored one. OnUpdate
 * merges an incoming SiSStackJobInfo into these properties field by field, skipping values that
 * carry an ignore marker. It then hands the archive button to the nested ArchiveButtonVM and calls
 * the base OnUpdate last, after every property has been assigned.
 */
using System.Collections.Generic;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    public abstract partial class _SiCStackJobInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSStackJobInfo>
    {
        /// <summary>
        /// Backing fields, one per property below. Until the first OnUpdate each holds its type
        /// default: strings and the list are null, numbers are 0 and bools are false. A field that
        /// OnUpdate skips keeps whatever it held before, which on a fresh object is this default.
        /// </summary>
        private SiEJobListMessageMode _messageMode;
        private string _iD;
        private string _stackJobID;
        private string _stackJobPath;
        private string _dentist;
        private string _ordernumber;
        private string _patient;
        private string _technican;
        private string _date;
        private string _restorationElementID;
        private string _toothNumber;
        private string _materialCompany;
        private string _materialName;
        private SiEJobStatus _stackJobStatus;
        private string _stackJobStatusTooltip;
        private string _gUIDRestorationThumbnail;
        private string _elementID;
        /// <summary>
        /// These uint fields start at 0, not at the uint.MaxValue ignore marker. Take a fresh
        /// object whose first update sends m_uiMaterialID = uint.MaxValue: MaterialID stays 0 and
        /// no notification is raised.
        /// </summary>
        private uint _restorationCounter;
        private uint _materialID;
        private uint _materialCompanyID;
        private string _exportDate;
        private uint _segmentNo;
        private bool _upperJaw;
        private bool _isHighlight;
        private bool _isAddEnabled;
        private bool _isRemoveEnabled;
        private int _deviceGroupTypeEnum;
        /// <summary>
        /// The six size floats are overwritten on every OnUpdate with no ignore check, so they
        /// always mirror the last message received.
        /// </summary>
        private float _widthX;
        private float _lengthY;
        private float _heightZ;
        private float _sizeXHeightOptimized;
        private float _sizeYHeightOptimized;
        private float _sizeZHeightOptimized;
        private uint _firstTooth;
        private uint _lastTooth;
        private string _materialClassColorHEXRGB;
        private EDetailLevel _detailLevel;
        private EStackRestorationType _stackRestorationType;
        private SiSItemInfoBase _archiveButton;
        /// <summary>
        /// Starts null and stays null until an update supplies a list, so code reading ImplantList
        /// must allow for null.
        /// </summary>
        private List<SiSImplantInfo> _implantList;
        private int _cAMInterfaceEDesignMode;
        private string _bottomBurType;

        /// <summary>
        /// The class is abstract and this constructor is protected, so only derived types create
        /// instances. Fields are left at their defaults here, and ArchiveButtonVM is already set by
        /// its initializer before any constructor body runs.
        /// </summary>
        protected _SiCStackJobInfoViewModel() { }

        /// <summary>
        /// Every property below follows this pattern. The setter compares with !=, stores the value
        /// and calls OnPropertyChanged with a literal equal to the property's own name. Assigning
        /// the value already stored raises nothing. If a property is renamed, its literal must be
        /// renamed with it, or the notification carries a name that no longer matches.
        /// </summary>
        public virtual SiEJobListMessageMode MessageMode
        {
            get
            {
                return this._messageMode;
            }
            set
            {
                // For an enum this compares the underlying numbers. Setting MessageMode to the
                // mode it already has is a no-op with no notification.
                if (this._messageMode != value)
                {
                    this._messageMode = value;
                    this.OnPropertyChanged("MessageMode");
                }
            }
        }

        /// <summary>
        /// For strings != compares contents, not references. Setting ID to "A" when it already
        /// holds an equal "A" raises nothing. Going from "A" to null, or from null to "A", does
        /// raise.
        /// </summary>
        public virtual string ID
        {
            get
            {
                return this._iD;
            }
            set
            {
                if (this._iD != value)
                {
                    this._iD = value;
                    this.OnPropertyChanged("ID");
                }
            }
        }

        public virtual string StackJobID
        {
            get
            {
                return this._stackJobID;
            }
            set
            {
                if (this._stackJobID != value)
                {
                    this._stackJobID = value;
                    this.OnPropertyChanged("StackJobID");
                }
            }
        }

        public virtual string StackJobPath
        {
            get
            {
                return this._stackJobPath;
            }
            set
            {
                if (this._stackJobPath != value)
                {
                    this._stackJobPath = value;
                    this.OnPropertyChanged("StackJobPath");
                }
            }
        }

        public virtual string Dentist
        {
            get
            {
                return this._dentist;
            }
            set
            {
                if (this._dentist != value)
                {
                    this._dentist = value;
                    this.OnPropertyChanged("Dentist");
                }
            }
        }

        public virtual string Ordernumber
        {
            get
            {
                return this._ordernumber;
            }
            set
            {
                if (this._ordernumber != value)
                {
                    this._ordernumber = value;
                    this.OnPropertyChanged("Ordernumber");
                }
            }
        }

        public virtual string Patient
        {
            get
            {
                return this._patient;
            }
            set
            {
                if (this._patient != value)
                {
                    this._patient = value;
                    this.OnPropertyChanged("Patient");
                }
            }
        }

        public virtual string Technican
        {
            get
            {
                return this._technican;
            }
            set
            {
                if (this._technican != value)
                {
                    this._technican = value;
                    this.OnPropertyChanged("Technican");
                }
            }
        }

        public virtual string Date
        {
            get
            {
                return this._date;
            }
            set
            {
                if (this._date != value)
                {
                    this._date = value;
                    this.OnPropertyChanged("Date");
                }
            }
        }

        public virtual string RestorationElementID
        {
            get
            {
                return this._restorationElementID;
            }
            set
            {
                if (this._restorationElementID != value)
                {
                    this._restorationElementID = value;
                    this.OnPropertyChanged("RestorationElementID");
                }
            }
        }

        public virtual string ToothNumber
        {
            get
            {
                return this._toothNumber;
            }
            set
            {
                if (this._toothNumber != value)
                {
                    this._toothNumber = value;
                    this.OnPropertyChanged("ToothNumber");
                }
            }
        }

        public virtual string MaterialCompany
        {
            get
            {
                return this._materialCompany;
            }
            set
            {
                if (this._materialCompany != value)
                {
                    this._materialCompany = value;
                    this.OnPropertyChanged("MaterialCompany");
                }
            }
        }

        public virtual string MaterialName
        {
            get
            {
                return this._materialName;
            }
            set
            {
                if (this._materialName != value)
                {
                    this._materialName = value;
                    this.OnPropertyChanged("MaterialName");
                }
            }
        }

        /// <summary>
        /// The setter itself accepts any SiEJobStatus, including the 0 value. OnUpdate, however,
        /// never forwards 0, so only direct assignment can put that value here.
        /// </summary>
        public virtual SiEJobStatus StackJobStatus
        {
            get
            {
                return this._stackJobStatus;
            }
            set
            {
                if (this._stackJobStatus != value)
                {
                    this._stackJobStatus = value;
                    this.OnPropertyChanged("StackJobStatus");
                }
            }
        }

        public virtual string StackJobStatusTooltip
        {
            get
            {
                return this._stackJobStatusTooltip;
            }
            set
            {
                if (this._stackJobStatusTooltip != value)
                {
                    this._stackJobStatusTooltip = value;
                    this.OnPropertyChanged("StackJobStatusTooltip");
                }
            }
        }

        public virtual string GUIDRestorationThumbnail
        {
            get
            {
                return this._gUIDRestorationThumbnail;
            }
            set
            {
                if (this._gUIDRestorationThumbnail != value)
                {
                    this._gUIDRestorationThumbnail = value;
                    this.OnPropertyChanged("GUIDRestorationThumbnail");
                }
            }
        }

        public virtual string ElementID
        {
            get
            {
                return this._elementID;
            }
            set
            {
                if (this._elementID != value)
                {
                    this._elementID = value;
                    this.OnPropertyChanged("ElementID");
                }
            }
        }

        /// <summary>
        /// Plain uint comparison. OnUpdate keeps uint.MaxValue from reaching this setter, but
        /// direct assignment of uint.MaxValue is stored like any other value.
        /// </summary>
        public virtual uint RestorationCounter
        {
            get
            {
                return this._restorationCounter;
            }
            set
            {
                if (this._restorationCounter != value)
                {
                    this._restorationCounter = value;
                    this.OnPropertyChanged("RestorationCounter");
                }
            }
        }

        public virtual uint MaterialID
        {
            get
            {
                return this._materialID;
            }
            set
            {
                if (this._materialID != value)
                {
                    this._materialID = value;
                    this.OnPropertyChanged("MaterialID");
                }
            }
        }

        public virtual uint MaterialCompanyID
        {
            get
            {
                return this._materialCompanyID;
            }
            set
            {
                if (this._materialCompanyID != value)
                {
                    this._materialCompanyID = value;
                    this.OnPropertyChanged("MaterialCompanyID");
                }
            }
        }

        public virtual string ExportDate
        {
            get
            {
                return this._exportDate;
            }
            set
            {
                if (this._exportDate != value)
                {
                    this._exportDate = value;
                    this.OnPropertyChanged("ExportDate");
                }
            }
        }

        public virtual uint SegmentNo
        {
            get
            {
                return this._segmentNo;
            }
            set
            {
                if (this._segmentNo != value)
                {
                    this._segmentNo = value;
                    this.OnPropertyChanged("SegmentNo");
                }
            }
        }

        /// <summary>
        /// UpperJaw is set on every OnUpdate from a plain bool. An update that carries false
        /// therefore turns a stored true into false and raises a notification.
        /// </summary>
        public virtual bool UpperJaw
        {
            get
            {
                return this._upperJaw;
            }
            set
            {
                if (this._upperJaw != value)
                {
                    this._upperJaw = value;
                    this.OnPropertyChanged("UpperJaw");
                }
            }
        }

        /// <summary>
        /// Unlike UpperJaw, this flag and the two enable flags after it are fed from nullable bools
        /// in OnUpdate. A null in the message leaves them untouched.
        /// </summary>
        public virtual bool IsHighlight
        {
            get
            {
                return this._isHighlight;
            }
            set
            {
                if (this._isHighlight != value)
                {
                    this._isHighlight = value;
                    this.OnPropertyChanged("IsHighlight");
                }
            }
        }

        public virtual bool IsAddEnabled
        {
            get
            {
                return this._isAddEnabled;
            }
            set
            {
                if (this._isAddEnabled != value)
                {
                    this._isAddEnabled = value;
                    this.OnPropertyChanged("IsAddEnabled");
                }
            }
        }

        public virtual bool IsRemoveEnabled
        {
            get
            {
                return this._isRemoveEnabled;
            }
            set
            {
                if (this._isRemoveEnabled != value)
                {
                    this._isRemoveEnabled = value;
                    this.OnPropertyChanged("IsRemoveEnabled");
                }
            }
        }

        public virtual int DeviceGroupTypeEnum
        {
            get
            {
                return this._deviceGroupTypeEnum;
            }
            set
            {
                if (this._deviceGroupTypeEnum != value)
                {
                    this._deviceGroupTypeEnum = value;
                    this.OnPropertyChanged("DeviceGroupTypeEnum");
                }
            }
        }

        /// <summary>
        /// Float comparison uses !=, so 12.5f followed by 12.5f raises nothing. A NaN value never
        /// equals itself, so assigning NaN raises a notification every time, even when NaN is
        /// already stored.
        /// </summary>
        public virtual float WidthX
        {
            get
            {
                return this._widthX;
            }
            set
            {
                if (this._widthX != value)
                {
                    this._widthX = value;
                    this.OnPropertyChanged("WidthX");
                }
            }
        }

        public virtual float LengthY
        {
            get
            {
                return this._lengthY;
            }
            set
            {
                if (this._lengthY != value)
                {
                    this._lengthY = value;
                    this.OnPropertyChanged("LengthY");
                }
            }
        }

        public virtual float HeightZ
        {
            get
            {
                return this._heightZ;
            }
            set
            {
                if (this._heightZ != value)
                {
                    this._heightZ = value;
                    this.OnPropertyChanged("HeightZ");
                }
            }
        }

        public virtual float SizeXHeightOptimized
        {
            get
            {
                return this._sizeXHeightOptimized;
            }
            set
            {
                if (this._sizeXHeightOptimized != value)
                {
                    this._sizeXHeightOptimized = value;
                    this.OnPropertyChanged("SizeXHeightOptimized");
                }
            }
        }

        public virtual float SizeYHeightOptimized
        {
            get
            {
                return this._sizeYHeightOptimized;
            }
            set
            {
                if (this._sizeYHeightOptimized != value)
                {
                    this._sizeYHeightOptimized = value;
                    this.OnPropertyChanged("SizeYHeightOptimized");
                }
            }
        }

        public virtual float SizeZHeightOptimized
        {
            get
            {
                return this._sizeZHeightOptimized;
            }
            set
            {
                if (this._sizeZHeightOptimized != value)
                {
                    this._sizeZHeightOptimized = value;
                    this.OnPropertyChanged("SizeZHeightOptimized");
                }
            }
        }

        /// <summary>
        /// FirstTooth and LastTooth are independent setters. Each raises its own notification as
        /// soon as it changes, so a listener can observe one end of the range updated before the
        /// other.
        /// </summary>
        public virtual uint FirstTooth
        {
            get
            {
                return this._firstTooth;
            }
            set
            {
                if (this._firstTooth != value)
                {
                    this._firstTooth = value;
                    this.OnPropertyChanged("FirstTooth");
                }
            }
        }

        public virtual uint LastTooth
        {
            get
            {
                return this._lastTooth;
            }
            set
            {
                if (this._lastTooth != value)
                {
                    this._lastTooth = value;
                    this.OnPropertyChanged("LastTooth");
                }
            }
        }

        public virtual string MaterialClassColorHEXRGB
        {
            get
            {
                return this._materialClassColorHEXRGB;
            }
            set
            {
                if (this._materialClassColorHEXRGB != value)
                {
                    this._materialClassColorHEXRGB = value;
                    this.OnPropertyChanged("MaterialClassColorHEXRGB");
                }
            }
        }

        public virtual EDetailLevel DetailLevel
        {
            get
            {
                return this._detailLevel;
            }
            set
            {
                if (this._detailLevel != value)
                {
                    this._detailLevel = value;
                    this.OnPropertyChanged("DetailLevel");
                }
            }
        }

        public virtual EStackRestorationType StackRestorationType
        {
            get
            {
                return this._stackRestorationType;
            }
            set
            {
                if (this._stackRestorationType != value)
                {
                    this._stackRestorationType = value;
                    this.OnPropertyChanged("StackRestorationType");
                }
            }
        }

        /// <summary>
        /// Replacing this value does not by itself refresh ArchiveButtonVM. OnUpdate keeps the two
        /// in step by calling ArchiveButtonVM.Update right after assigning this property.
        /// </summary>
        public virtual SiSItemInfoBase ArchiveButton
        {
            get
            {
                return this._archiveButton;
            }
            set
            {
                if (this._archiveButton != value)
                {
                    this._archiveButton = value;
                    this.OnPropertyChanged("ArchiveButton");
                }
            }
        }

        /// <summary>
        /// List&lt;T&gt; does not overload !=, so this is a reference comparison. Passing the same
        /// list instance raises nothing, even if its contents changed in place. A new list with
        /// identical contents does raise.
        /// </summary>
        public virtual List<SiSImplantInfo> ImplantList
        {
            get
            {
                return this._implantList;
            }
            set
            {
                if (this._implantList != value)
                {
                    this._implantList = value;
                    this.OnPropertyChanged("ImplantList");
                }
            }
        }

        public virtual int CAMInterfaceEDesignMode
        {
            get
            {
                return this._cAMInterfaceEDesignMode;
            }
            set
            {
                if (this._cAMInterfaceEDesignMode != value)
                {
                    this._cAMInterfaceEDesignMode = value;
                    this.OnPropertyChanged("CAMInterfaceEDesignMode");
                }
            }
        }

        public virtual string BottomBurType
        {
            get
            {
                return this._bottomBurType;
            }
            set
            {
                if (this._bottomBurType != value)
                {
                    this._bottomBurType = value;
                    this.OnPropertyChanged("BottomBurType");
                }
            }
        }

        /// <summary>
        /// Virtual method with an empty body. An override that adds work does not need to call this
        /// base version.
        /// </summary>
        protected virtual void Initialize()
        {

        }

        /// <summary>
        /// Merges an incoming job info into the current values. The fields fall into four groups.
        /// Strings are skipped when null or when SiSStringTemplates.IsIgnore accepts them, so a
        /// partial update leaves those properties unchanged. Nullable flags are skipped when null.
        /// StackJobStatus is skipped at 0, StackRestorationType at -1, and the uint counters, IDs,
        /// segment number and tooth range at uint.MaxValue. Every other field is copied as sent,
        /// including zeros and false. A sender that omits those fields will therefore reset them
        /// to their defaults.
        /// </summary>
        protected override void OnUpdate(SiSStackJobInfo updateInfo)
        {
            // MessageMode is copied on every update with no ignore check, so each message sets the
            // mode, including the enum's 0 value.
            this.MessageMode = updateInfo.m_eMessageMode;
            // Each string field follows this guard. The null test comes first, so
            // SiSStringTemplates.IsIgnore is never called with null. A field that fails either
            // test keeps its previous value, and one that passes goes through the setter, which
            // raises only on a real change.
            if (updateInfo.m_sID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sID)) this.ID = updateInfo.m_sID;
            if (updateInfo.m_sStackJobID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobID)) this.StackJobID = updateInfo.m_sStackJobID;
            if (updateInfo.m_sStackJobPath != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobPath)) this.StackJobPath = updateInfo.m_sStackJobPath;
            if (updateInfo.m_sDentist != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDentist)) this.Dentist = updateInfo.m_sDentist;
            if (updateInfo.m_sOrdernumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sOrdernumber)) this.Ordernumber = updateInfo.m_sOrdernumber;
            if (updateInfo.m_sPatient != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sPatient)) this.Patient = updateInfo.m_sPatient;
            if (updateInfo.m_sTechnican != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTechnican)) this.Technican = updateInfo.m_sTechnican;
            if (updateInfo.m_sDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDate)) this.Date = updateInfo.m_sDate;
            if (updateInfo.m_sRestorationElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationElementID)) this.RestorationElementID = updateInfo.m_sRestorationElementID;
            if (updateInfo.m_sToothNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sToothNumber)) this.ToothNumber = updateInfo.m_sToothNumber;
            if (updateInfo.m_sMaterialCompany != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialCompany)) this.MaterialCompany = updateInfo.m_sMaterialCompany;
            if (updateInfo.m_sMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName)) this.MaterialName = updateInfo.m_sMaterialName;
            // The 0 value of SiEJobStatus acts as the skip marker, so an update can never move a
            // job back to that status. A message with status 0 leaves StackJobStatus as it was.
            if (updateInfo.m_eStackJobStatus != 0) this.StackJobStatus = updateInfo.m_eStackJobStatus;
            if (updateInfo.m_sStackJobStatusTooltip != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobStatusTooltip)) this.StackJobStatusTooltip = updateInfo.m_sStackJobStatusTooltip;
            if (updateInfo.m_sGUIDRestorationThumbnail != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDRestorationThumbnail)) this.GUIDRestorationThumbnail = updateInfo.m_sGUIDRestorationThumbnail;
            if (updateInfo.m_sElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sElementID)) this.ElementID = updateInfo.m_sElementID;
            // The uint counters and IDs are skipped at the ignore marker uint.MaxValue, as the sort
            // index is. A 0 in the update overwrites the stored value, and an unchanged value raises
            // no event.
            if (updateInfo.m_uiRestorationCounter != uint.MaxValue) this.RestorationCounter = updateInfo.m_uiRestorationCounter;
            // Same marker rule as RestorationCounter. A message with m_uiMaterialID = 5 sets 5,
            // while one with uint.MaxValue leaves the stored ID as it was.
            if (updateInfo.m_uiMaterialID != uint.MaxValue) this.MaterialID = updateInfo.m_uiMaterialID;
            if (updateInfo.m_uiMaterialCompanyID != uint.MaxValue) this.MaterialCompanyID = updateInfo.m_uiMaterialCompanyID;
            if (updateInfo.m_sExportDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sExportDate)) this.ExportDate = updateInfo.m_sExportDate;
            // SegmentNo also uses uint.MaxValue as the skip marker, so no segment with that number
            // can be stored through OnUpdate.
            if (updateInfo.m_uiSegmentNo != uint.MaxValue) this.SegmentNo = updateInfo.m_uiSegmentNo;
            // No ignore marker exists for this bool, so an omitted value, which arrives as false,
            // clears a stored true.
            this.UpperJaw = updateInfo.m_bUpperJaw;
            // The explicit cast is reached only after the null check, so it always succeeds here.
            // A null leaves IsHighlight as it was.
            if (updateInfo.m_isHighlight != null) this.IsHighlight = (bool)updateInfo.m_isHighlight;
            if (updateInfo.m_isAddEnabled != null) this.IsAddEnabled = (bool)updateInfo.m_isAddEnabled;
            if (updateInfo.m_isRemoveEnabled != null) this.IsRemoveEnabled = (bool)updateInfo.m_isRemoveEnabled;
            // This int is copied as sent, and 0 is a real value here rather than a skip marker.
            this.DeviceGroupTypeEnum = updateInfo.m_iDeviceGroupTypeEnum;
            // The six size floats are copied unconditionally. A message carrying 0 for WidthX sets
            // WidthX to 0 and raises a notification if it was non-zero.
            this.WidthX = updateInfo.m_fWidthX;
            this.LengthY = updateInfo.m_fLengthY;
            this.HeightZ = updateInfo.m_fHeightZ;
            this.SizeXHeightOptimized = updateInfo.m_fSizeXHeightOptimized;
            this.SizeYHeightOptimized = updateInfo.m_fSizeYHeightOptimized;
            this.SizeZHeightOptimized = updateInfo.m_fSizeZHeightOptimized;
            // The tooth range is copied as sent unless it holds the ignore marker. Nothing here
            // checks that FirstTooth is not greater than LastTooth.
            if (updateInfo.m_firstTooth != uint.MaxValue) this.FirstTooth = updateInfo.m_firstTooth;
            // LastTooth is checked on its own, so a message can change one end of the range while
            // the other keeps its old value.
            if (updateInfo.m_lastTooth != uint.MaxValue) this.LastTooth = updateInfo.m_lastTooth;
            if (updateInfo.m_sMaterialClassColorHEXRGB != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialClassColorHEXRGB)) this.MaterialClassColorHEXRGB = updateInfo.m_sMaterialClassColorHEXRGB;
            // DetailLevel has no skip value, so every update overwrites it, including with the
            // enum's 0 value.
            this.DetailLevel = updateInfo.m_eDetailLevel;
            // The enum is cast to int so it can be compared with the literal -1, which marks "no
            // change". For example, -1 leaves StackRestorationType untouched, while 0 or any other
            // value is assigned.
            if ((int)updateInfo.m_eStackRestorationType != -1) this.StackRestorationType = updateInfo.m_eStackRestorationType;
            // ArchiveButton is assigned as sent, with no null check, so an update without an
            // archive button replaces the stored one with whatever the message carries.
            this.ArchiveButton = updateInfo.m_archiveButton;
            // Runs right after the assignment so the nested view model sees the same
            // archive-button data the property now holds. The second argument is passed as true on
            // every update.
            this.ArchiveButtonVM.Update(updateInfo.m_archiveButton, true);
            // The list reference from the message is stored directly. Later changes to that list
            // by its sender show up here without a notification, and a null in the message clears
            // ImplantList.
            this.ImplantList = updateInfo.m_ImplantList;
            // Copied unconditionally like DeviceGroupTypeEnum, so 0 overwrites a stored value.
            this.CAMInterfaceEDesignMode = updateInfo.m_iCAMInterfaceEDesignMode;
            if (updateInfo.m_sBottomBurType != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBottomBurType)) this.BottomBurType = updateInfo.m_sBottomBurType;
            // Called last, so the base update runs only after every property above has taken its
            // new value and raised its notifications.
            base.OnUpdate(updateInfo);
        } 
    
        /// <summary>
        /// Created once by the initializer, and the private setter means only this class can
        /// replace the instance. OnUpdate relies on it being present when it calls Update. An
        /// override of this virtual property must therefore return a usable instance.
        /// </summary>
        public virtual SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase> ArchiveButtonVM { get; private set; } = new SiCGeneratedDataViewModelsBase<VelleVan.Consts.SiSItemInfoBase>();
    }
}
