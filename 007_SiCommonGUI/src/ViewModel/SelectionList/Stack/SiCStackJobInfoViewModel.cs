/*
 * Presents one stack job record to job selection lists as bindable properties. Each getter reads
 * the matching field of the wrapped ItemInfo. Each private setter hands that field by reference to
 * SetField, together with an expression naming the property. Replacing the whole record goes
 * through OnItemInfoChanged, which raises change notification for each property declared here. A
 * partial record goes through Update, which copies most fields only when they do not carry that
 * field's "unchanged" marker: null or the ignore template for strings, zero for most enums, null
 * for nullable flags and uint.MaxValue for uint values.
 */
using System.Linq.Expressions;
using VelleVan.Consts;
// ReSharper disable InconsistentNaming
// ReSharper disable MemberHidesStaticFromOuterClass

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    /// <summary>
    /// View model for the <code>SiCStackJobInfoViewModel</code> e.g. used for databinding in job selection XAML-files.
    /// </summary>
    public class SiCStackJobInfoViewModel : SiCListItemInfoViewModel<SiSStackJobInfo>
    {
        /// <summary>
        /// Enum and numeric getters read the field directly, while string getters go through
        /// GetFieldValue. The setters are private, and within this class only Update calls them.
        /// </summary>
        public SiEJobListMessageMode MessageMode
        {
            get => ItemInfo.m_eMessageMode;
            // The field goes to SetField by ref, so the write lands in the wrapped record's own
            // field. The lambda identifies the property that belongs to this field, so each setter
            // must pass its own property.
            private set => SetField(ref ItemInfo.m_eMessageMode, value, () => MessageMode);
        }
        public string StackJobID
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sStackJobID);
            private set => SetField(ref ItemInfo.m_sStackJobID, value, () => StackJobID);
        }
        public string StackJobPath
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sStackJobPath);
            private set => SetField(ref ItemInfo.m_sStackJobPath, value, () => StackJobPath);
        }
        public string Dentist
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sDentist);
            private set => SetField(ref ItemInfo.m_sDentist, value, () => Dentist);
        }
        public string Ordernumber
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sOrdernumber);
            private set => SetField(ref ItemInfo.m_sOrdernumber, value, () => Ordernumber);
        }
        public string Patient
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sPatient);
            private set => SetField(ref ItemInfo.m_sPatient, value, () => Patient);
        }
        public string Technican
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sTechnican);
            private set => SetField(ref ItemInfo.m_sTechnican, value, () => Technican);
        }
        public string Date
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sDate);
            private set => SetField(ref ItemInfo.m_sDate, value, () => Date);
        }
        public string RestorationElementID
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sRestorationElementID);
            private set => SetField(ref ItemInfo.m_sRestorationElementID, value, () => RestorationElementID);
        }
        public EStackRestorationType StackRestorationType
        {
            get => ItemInfo.m_eStackRestorationType;
            private set => SetField(ref ItemInfo.m_eStackRestorationType, value, () => StackRestorationType);
        }
        public string ToothNumber
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sToothNumber);
            private set => SetField(ref ItemInfo.m_sToothNumber, value, () => ToothNumber);
        }
        public string MaterialCompany
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sMaterialCompany);
            private set => SetField(ref ItemInfo.m_sMaterialCompany, value, () => MaterialCompany);
        }
        public string MaterialName
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sMaterialName);
            private set => SetField(ref ItemInfo.m_sMaterialName, value, () => MaterialName);
        }
        public bool IsAddEnabled
        {
            // The record stores this flag as a nullable bool. A null reads as false here, while
            // Update treats null as "leave unchanged".
            get => ItemInfo.m_isAddEnabled ?? default(bool);
            private set => SetField(ref ItemInfo.m_isAddEnabled, value, () => IsAddEnabled);
        }
        public bool IsRemoveEnabled
        {
            get => ItemInfo.m_isRemoveEnabled ?? default(bool);
            private set => SetField(ref ItemInfo.m_isRemoveEnabled, value, () => IsRemoveEnabled);
        }
        public SiEJobStatus StackJobStatus
        {
            get => ItemInfo.m_eStackJobStatus;
            private set => SetField(ref ItemInfo.m_eStackJobStatus, value, () => StackJobStatus);
        }
        /// <remarks>
        /// Only needed for InLab
        /// </remarks>
        public string StackJobStatusTooltip
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sStackJobStatusTooltip);
            private set => SetField(ref ItemInfo.m_sStackJobStatusTooltip, value, () => StackJobStatusTooltip);
        }
        public string GUIDRestorationThumbnail
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sGUIDRestorationThumbnail);
            private set => SetField(ref ItemInfo.m_sGUIDRestorationThumbnail, value, () => GUIDRestorationThumbnail);
        }
        public string ElementID
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sElementID);
            private set => SetField(ref ItemInfo.m_sElementID, value, () => ElementID);
        }
        /// <remarks>
        /// Uniqueness is distinctively over stack restoration type and this information
        /// </remarks>
        public uint RestorationCounter
        {
            get => ItemInfo.m_uiRestorationCounter;
            private set => SetField(ref ItemInfo.m_uiRestorationCounter, value, () => RestorationCounter);
        }
        public uint MaterialID
        {
            get => ItemInfo.m_uiMaterialID;
            private set => SetField(ref ItemInfo.m_uiMaterialID, value, () => MaterialID);
        }
        public uint MaterialCompanyID
        {
            get => ItemInfo.m_uiMaterialCompanyID;
            private set => SetField(ref ItemInfo.m_uiMaterialCompanyID, value, () => MaterialCompanyID);
        }
        public string ExportDate
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sExportDate);
            private set => SetField(ref ItemInfo.m_sExportDate, value, () => ExportDate);
        }
        /// <remarks>
        /// In older protocol version this property is not present and will be ignored by protocol handling.
        /// </remarks>
        public uint SegmentNo
        {
            get => ItemInfo.m_uiSegmentNo;
            private set => SetField(ref ItemInfo.m_uiSegmentNo, value, () => SegmentNo);
        }
        public bool IsUpperJaw
        {
            get => ItemInfo.m_bUpperJaw;
            private set => SetField(ref ItemInfo.m_bUpperJaw, value, () => IsUpperJaw);
        }
        public bool IsHighlight
        {
            get => ItemInfo.m_isHighlight ?? default(bool);
            private set => SetField(ref ItemInfo.m_isHighlight, value, () => IsHighlight);
        }
        public SiEDeviceType MillDeviceType
        {
            get => ItemInfo.m_eMillDeviceType;
            private set => SetField(ref ItemInfo.m_eMillDeviceType, value, () => MillDeviceType);
        }
        public float Height
        {
            get => ItemInfo.m_fHeight;
            private set => SetField(ref ItemInfo.m_fHeight, value, () => Height);
        }
        public float Length
        {
            get => ItemInfo.m_fLength;
            private set => SetField(ref ItemInfo.m_fLength, value, () => Length);
        }
        public float Width
        {
            get => ItemInfo.m_fWidth;
            private set => SetField(ref ItemInfo.m_fWidth, value, () => Width);
        }
        public float HeightOptimized
        {
            get => ItemInfo.m_fHeightOptimized;
            private set => SetField(ref ItemInfo.m_fHeightOptimized, value, () => HeightOptimized);
        }
        /// <summary>
        /// FirstTooth and LastTooth hold the raw uint values from the record; no ordering between
        /// them is enforced here.
        /// </summary>
        public uint FirstTooth
        {
            get => ItemInfo.m_firstTooth;
            private set => SetField(ref ItemInfo.m_firstTooth, value, () => FirstTooth);
        }
        public uint LastTooth
        {
            get => ItemInfo.m_lastTooth;
            private set => SetField(ref ItemInfo.m_lastTooth, value, () => LastTooth);
        }
        /// <summary>
        /// Hex-RGB value of material class color displayed in job-lists 
        /// </summary>
        /// <remarks>
        /// In older protocol versions this property is not present and will be ignored by protocol handling.
        /// </remarks>
        public string MaterialClassColorHEXRGB
        {
            get => GetFieldValue<string>(ref ItemInfo.m_sMaterialClassColorHEXRGB);
            private set => SetField(ref ItemInfo.m_sMaterialClassColorHEXRGB, value, () => MaterialClassColorHEXRGB);
        }

        public SiCStackJobInfoViewModel(SiSStackJobInfo itemInfo) : base(itemInfo)
        {
        }

        /// <summary>
        /// Because each getter reads straight from ItemInfo, a new record changes every property at
        /// once, so each one is announced whether or not its value differs. A property added to
        /// this class must also be added to this list, or its binding keeps showing the old
        /// record's value.
        /// </summary>
        protected override void OnItemInfoChanged(SiSStackJobInfo oldValue, SiSStackJobInfo newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);
            OnPropertyChanged(() => MessageMode);
            OnPropertyChanged(() => StackJobID);
            OnPropertyChanged(() => StackJobPath);
            OnPropertyChanged(() => Dentist);
            OnPropertyChanged(() => Ordernumber);
            OnPropertyChanged(() => Patient);
            OnPropertyChanged(() => Technican);
            OnPropertyChanged(() => Date);
            OnPropertyChanged(() => RestorationElementID);
            OnPropertyChanged(() => StackRestorationType);
            OnPropertyChanged(() => ToothNumber);
            OnPropertyChanged(() => MaterialCompany);
            OnPropertyChanged(() => MaterialName);
            OnPropertyChanged(() => StackJobStatus);
            OnPropertyChanged(() => StackJobStatusTooltip);
            OnPropertyChanged(() => GUIDRestorationThumbnail);
            OnPropertyChanged(() => ElementID);
            OnPropertyChanged(() => RestorationCounter);
            OnPropertyChanged(() => MaterialID);
            OnPropertyChanged(() => MaterialCompanyID);
            OnPropertyChanged(() => ExportDate);
            OnPropertyChanged(() => SegmentNo);
            OnPropertyChanged(() => IsUpperJaw);
            OnPropertyChanged(() => IsAddEnabled);
            OnPropertyChanged(() => IsRemoveEnabled);
            OnPropertyChanged(() => IsHighlight);
            OnPropertyChanged(() => MillDeviceType);
            OnPropertyChanged(() => Height);
            OnPropertyChanged(() => Length);
            OnPropertyChanged(() => Width);
            OnPropertyChanged(() => HeightOptimized);
            OnPropertyChanged(() => FirstTooth);
            OnPropertyChanged(() => LastTooth);
            OnPropertyChanged(() => MaterialClassColorHEXRGB);
        }

        /// <summary>
        /// Update of <code>SiCStackJobInfoViewModel</code> with partial/full information.
        /// </summary>
        /// <remarks>
        /// Not changed values have to be ignored either by using "Ignore_UInt" or assign the boolean default value (false).
        /// </remarks>
        /// <param name="updateInfo">Partial or full update.</param>
        public override void Update(SiSStackJobInfo updateInfo)
        {
            // The base class handles its own part first; the checks below then decide field by
            // field whether the update carries a new value. Example: an update with m_sPatient
            // null, m_uiMaterialID 7 and m_eStackJobStatus 0 leaves Patient and StackJobStatus as
            // they were and sets MaterialID to 7.
            base.Update(updateInfo);
            // An enum value of zero means "unchanged", so Update can never set MessageMode,
            // StackRestorationType or StackJobStatus back to their zero value.
            if (updateInfo.m_eMessageMode != 0)
            {
                MessageMode = updateInfo.m_eMessageMode;
            }
            // A string is copied only when it is neither null nor recognised by
            // SiSStringTemplates.IsIgnore, so a string field cannot be cleared to null through
            // Update.
            if (updateInfo.m_sStackJobID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobID))
            {
                StackJobID = updateInfo.m_sStackJobID;
            }
            if (updateInfo.m_sStackJobPath != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobPath))
            {
                StackJobPath = updateInfo.m_sStackJobPath;
            }
            if (updateInfo.m_sDentist != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDentist))
            {
                Dentist = updateInfo.m_sDentist;
            }
            if (updateInfo.m_sOrdernumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sOrdernumber))
            {
                Ordernumber = updateInfo.m_sOrdernumber;
            }
            if (updateInfo.m_sPatient != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sPatient))
            {
                Patient = updateInfo.m_sPatient;
            }
            if (updateInfo.m_sTechnican != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTechnican))
            {
                Technican = updateInfo.m_sTechnican;
            }
            if (updateInfo.m_sDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDate))
            {
                Date = updateInfo.m_sDate;
            }
            if (updateInfo.m_sRestorationElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationElementID))
            {
                RestorationElementID = updateInfo.m_sRestorationElementID;
            }
            if (updateInfo.m_eStackRestorationType != 0)
            {
                StackRestorationType = updateInfo.m_eStackRestorationType;
            }
            if (updateInfo.m_sToothNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sToothNumber))
            {
                ToothNumber = updateInfo.m_sToothNumber;
            }
            if (updateInfo.m_sMaterialCompany != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialCompany))
            {
                MaterialCompany = updateInfo.m_sMaterialCompany;
            }
            if (updateInfo.m_sMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName))
            {
                MaterialName = updateInfo.m_sMaterialName;
            }
            if (updateInfo.m_eStackJobStatus != 0)
            {
                StackJobStatus = updateInfo.m_eStackJobStatus;
            }
            if (updateInfo.m_sStackJobStatusTooltip != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackJobStatusTooltip))
            {
                StackJobStatusTooltip = updateInfo.m_sStackJobStatusTooltip;
            }
            if (updateInfo.m_sGUIDRestorationThumbnail != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDRestorationThumbnail))
            {
                GUIDRestorationThumbnail = updateInfo.m_sGUIDRestorationThumbnail;
            }
            if (updateInfo.m_sElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sElementID))
            {
                ElementID = updateInfo.m_sElementID;
            }
            // The uint counters, IDs, segment number and tooth range keep their current value when
            // the update holds the ignore marker (uint.MaxValue, as for the sort index). The jaw
            // flag and the sizes are assigned without a check.
            if (updateInfo.m_uiRestorationCounter != uint.MaxValue)
            {
                RestorationCounter = updateInfo.m_uiRestorationCounter;
            }
            if (updateInfo.m_uiMaterialID != uint.MaxValue)
            {
                MaterialID = updateInfo.m_uiMaterialID;
            }
            if (updateInfo.m_uiMaterialCompanyID != uint.MaxValue)
            {
                MaterialCompanyID = updateInfo.m_uiMaterialCompanyID;
            }
            if (updateInfo.m_sExportDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sExportDate))
            {
                ExportDate = updateInfo.m_sExportDate;
            }
            if (updateInfo.m_uiSegmentNo != uint.MaxValue)
            {
                SegmentNo = updateInfo.m_uiSegmentNo;
            }
            IsUpperJaw = updateInfo.m_bUpperJaw;
            // For the nullable flags, null means "unchanged"; any value that is present, true or
            // false, is written.
            if (updateInfo.m_isAddEnabled != null)
            {
                IsAddEnabled = updateInfo.m_isAddEnabled.Value;
            }
            if (updateInfo.m_isRemoveEnabled != null)
            {
                IsRemoveEnabled = updateInfo.m_isRemoveEnabled.Value;
            }
            if (updateInfo.m_isHighlight != null)
            {
                IsHighlight = updateInfo.m_isHighlight.Value;
            }
            // The mill device type uses TYPE_NULL rather than zero as its "unchanged" marker.
            if (updateInfo.m_eMillDeviceType != SiEDeviceType.TYPE_NULL)
            {
                MillDeviceType = updateInfo.m_eMillDeviceType;
            }
            Height = updateInfo.m_fHeight;
            Length = updateInfo.m_fLength;
            Width = updateInfo.m_fWidth;
            HeightOptimized = updateInfo.m_fHeightOptimized;
            // The two ends of the tooth range are checked separately, so an update may change only
            // the first or only the last tooth.
            if (updateInfo.m_firstTooth != uint.MaxValue)
            {
                FirstTooth = updateInfo.m_firstTooth;
            }
            if (updateInfo.m_lastTooth != uint.MaxValue)
            {
                LastTooth = updateInfo.m_lastTooth;
            }
            if (updateInfo.m_sMaterialClassColorHEXRGB != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialClassColorHEXRGB))
            {
                MaterialClassColorHEXRGB = updateInfo.m_sMaterialClassColorHEXRGB;
            }
        }
    }
}
