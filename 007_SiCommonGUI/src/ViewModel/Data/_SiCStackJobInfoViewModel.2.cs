namespace SiCommonGUI.ViewModel.Data
{
    using VelleVan.Consts;

    /// <summary>
    /// Bindable view of one stack job. Each property raises a change notice only when the new value
    /// differs, so repeated updates with the same data cause no rebinding in the view.
    /// </summary>
    public abstract class _SiCStackJobInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSStackJobInfo>
    {
        private SiEJobListMessageMode _messageMode;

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

        private uint _restorationCounter;

        private uint _materialID;

        private uint _materialCompanyID;

        private string _exportDate;

        private uint _segmentNo;

        private bool _upperJaw;

        private bool _isHighlight;

        private bool _isAddEnabled;

        private bool _isRemoveEnabled;

        private SiEDeviceType _millDeviceType;

        private float _height;

        private float _length;

        private float _width;

        private float _heightOptimized;

        private uint _firstTooth;

        private uint _lastTooth;

        private string _materialClassColorHEXRGB;

        private EDetailLevel _detailLevel;

        private EStackRestorationType _stackRestorationType;

        private SiSItemInfoBase _archiveButton;

        public virtual SiEJobListMessageMode MessageMode
        {
            get
            {
                return this._messageMode;
            }
            set
            {
                if (this._messageMode != value)
                {
                    this._messageMode = value;
                    this.OnPropertyChanged("MessageMode");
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

        public virtual SiEDeviceType MillDeviceType
        {
            get
            {
                return this._millDeviceType;
            }
            set
            {
                if (this._millDeviceType != value)
                {
                    this._millDeviceType = value;
                    this.OnPropertyChanged("MillDeviceType");
                }
            }
        }

        public virtual float Height
        {
            get
            {
                return this._height;
            }
            set
            {
                if (this._height != value)
                {
                    this._height = value;
                    this.OnPropertyChanged("Height");
                }
            }
        }

        public virtual float Length
        {
            get
            {
                return this._length;
            }
            set
            {
                if (this._length != value)
                {
                    this._length = value;
                    this.OnPropertyChanged("Length");
                }
            }
        }

        public virtual float Width
        {
            get
            {
                return this._width;
            }
            set
            {
                if (this._width != value)
                {
                    this._width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }

        public virtual float HeightOptimized
        {
            get
            {
                return this._heightOptimized;
            }
            set
            {
                if (this._heightOptimized != value)
                {
                    this._heightOptimized = value;
                    this.OnPropertyChanged("HeightOptimized");
                }
            }
        }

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

        public virtual SiSItemInfoBase ArchiveButton
        {
            get
            {
                return this._archiveButton;
            }
            set
            {
                if (!ReferenceEquals(this._archiveButton, value))
                {
                    this._archiveButton = value;
                    this.OnPropertyChanged("ArchiveButton");
                }
            }
        }

        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Merges an incoming job record into this view model. Most string fields are taken only
        /// when they are non-null and not the ignore marker, so a partial update leaves those
        /// fields as they were. Numeric, float, bool and device-type fields are always copied, so a
        /// sender cannot leave them unchanged.
        /// </summary>
        protected override void OnUpdate(SiSStackJobInfo updateInfo)
        {
            // Copied before any other field, with no filter, so every update sets the message
            // mode.
            this.MessageMode = updateInfo.m_eMessageMode;
            // A null string or the ignore marker means "no change", never "clear"; an empty string
            // is not filtered here and replaces the current value unless IsIgnore treats it as the
            // marker.
            if (updateInfo.m_sStackJobID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobID))
            {
                this.StackJobID = updateInfo.m_sStackJobID;
            }

            if (updateInfo.m_sStackJobPath != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobPath))
            {
                this.StackJobPath = updateInfo.m_sStackJobPath;
            }

            if (updateInfo.m_sDentist != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDentist))
            {
                this.Dentist = updateInfo.m_sDentist;
            }

            if (updateInfo.m_sOrdernumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sOrdernumber))
            {
                this.Ordernumber = updateInfo.m_sOrdernumber;
            }

            if (updateInfo.m_sPatient != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sPatient))
            {
                this.Patient = updateInfo.m_sPatient;
            }

            if (updateInfo.m_sTechnican != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTechnican))
            {
                this.Technican = updateInfo.m_sTechnican;
            }

            if (updateInfo.m_sDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDate))
            {
                this.Date = updateInfo.m_sDate;
            }

            if (updateInfo.m_sRestorationElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationElementID))
            {
                this.RestorationElementID = updateInfo.m_sRestorationElementID;
            }

            if (updateInfo.m_sToothNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sToothNumber))
            {
                this.ToothNumber = updateInfo.m_sToothNumber;
            }

            if (updateInfo.m_sMaterialCompany != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialCompany))
            {
                this.MaterialCompany = updateInfo.m_sMaterialCompany;
            }

            if (updateInfo.m_sMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName))
            {
                this.MaterialName = updateInfo.m_sMaterialName;
            }

            // Zero in the status enum is taken as "no value" and keeps the current status, so a
            // job cannot be set back to status zero through this path.
            if (updateInfo.m_eStackJobStatus != 0)
            {
                this.StackJobStatus = updateInfo.m_eStackJobStatus;
            }

            if (updateInfo.m_sStackJobStatusTooltip != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobStatusTooltip))
            {
                this.StackJobStatusTooltip = updateInfo.m_sStackJobStatusTooltip;
            }

            if (updateInfo.m_sGUIDRestorationThumbnail != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDRestorationThumbnail))
            {
                this.GUIDRestorationThumbnail = updateInfo.m_sGUIDRestorationThumbnail;
            }

            if (updateInfo.m_sElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sElementID))
            {
                this.ElementID = updateInfo.m_sElementID;
            }

            // Copied without a filter: an update that leaves these at their default of 0 resets
            // the shown counter and material IDs to 0.
            this.RestorationCounter = updateInfo.m_uiRestorationCounter;
            this.MaterialID = updateInfo.m_uiMaterialID;
            this.MaterialCompanyID = updateInfo.m_uiMaterialCompanyID;
            if (updateInfo.m_sExportDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sExportDate))
            {
                this.ExportDate = updateInfo.m_sExportDate;
            }

            // Copied without a filter, like the counter and IDs above; a default false in the
            // update always selects the lower jaw.
            this.SegmentNo = updateInfo.m_uiSegmentNo;
            this.UpperJaw = updateInfo.m_bUpperJaw;
            // The flags are nullable in the update so that null can mean "keep current"; only a
            // value that is present replaces the shown flag.
            if (updateInfo.m_isHighlight != null)
            {
                this.IsHighlight = updateInfo.m_isHighlight.Value;
            }

            if (updateInfo.m_isAddEnabled != null)
            {
                this.IsAddEnabled = updateInfo.m_isAddEnabled.Value;
            }

            if (updateInfo.m_isRemoveEnabled != null)
            {
                this.IsRemoveEnabled = updateInfo.m_isRemoveEnabled.Value;
            }

            // Sizes, tooth range and device type are always overwritten, so a partial update
            // carries 0 for any size it leaves out.
            this.MillDeviceType = updateInfo.m_eMillDeviceType;
            this.Height = updateInfo.m_fHeight;
            this.Length = updateInfo.m_fLength;
            this.Width = updateInfo.m_fWidth;
            this.HeightOptimized = updateInfo.m_fHeightOptimized;
            this.FirstTooth = updateInfo.m_firstTooth;
            this.LastTooth = updateInfo.m_lastTooth;
            if (updateInfo.m_sMaterialClassColorHEXRGB != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialClassColorHEXRGB))
            {
                this.MaterialClassColorHEXRGB = updateInfo.m_sMaterialClassColorHEXRGB;
            }

            this.DetailLevel = updateInfo.m_eDetailLevel;
            // -1 cast to the enum is the "no value" marker for restoration type, so zero remains a
            // valid type here, unlike the status check above.
            if ((int)updateInfo.m_eStackRestorationType != -1)
            {
                this.StackRestorationType = updateInfo.m_eStackRestorationType;
            }

            // The reference is stored first and the child view model is then refreshed from the
            // same object, so both show the same button data. A null button is stored as is.
            this.ArchiveButton = updateInfo.m_archiveButton;
            this.ArchiveButtonVM.Update(updateInfo.m_archiveButton, true);
            // The base update runs last, after every field here is set, so any work it does sees
            // the merged state.
            base.OnUpdate(updateInfo);
        }

        /// <summary>
        /// Created once with the instance and never replaced from outside, so bindings to it stay
        /// valid across updates.
        /// </summary>
        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> ArchiveButtonVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
    }
}
