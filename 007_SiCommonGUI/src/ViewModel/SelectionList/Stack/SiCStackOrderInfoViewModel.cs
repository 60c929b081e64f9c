/*
 * Presents one stack order record as a set of bindable view-model properties for a selection list.
 * Almost every property reads and writes a field of the wrapped ItemInfo record, so the view model
 * holds no copy of that data. The two exceptions are MachineType and MachineTypeList, which live
 * in this class. When the whole record is swapped, OnItemInfoChanged re-announces each property so
 * bindings read the new values. Update merges a partial record into the current one: it skips
 * empty, ignore-marked or otherwise unset values, keeping the current value, and always copies
 * plain numbers, plain flags, the display type and the machine type list.
 */
using System.Collections.Generic;

using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Base;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    /// <summary>
    /// The generic argument ties the base class's ItemInfo to SiSStackOrderInfo, so every ref
    /// ItemInfo.m_... below writes into the wrapped record itself.
    /// </summary>
    public class SiCStackOrderInfoViewModel : SiCListItemInfoViewModel<SiSStackOrderInfo>
    {
        #region StackOrderID

        /// <summary>
        /// String properties all follow this pattern: the getter passes the stored string through
        /// GetFieldValue, and the private setter hands SetField a ref to the same record field plus
        /// a lambda that names the property for change notification. Only Update and the base class
        /// can change values, so the view cannot write them back.
        /// </summary>
        public string StackOrderID
        {
            get { return GetFieldValue(ref ItemInfo.m_sStackOrderID); }
            private set { SetField(ref ItemInfo.m_sStackOrderID, value, () => StackOrderID); }
        }

        #endregion StackOrderID

        #region StackPath

        public string StackPath
        {
            get { return GetFieldValue(ref ItemInfo.m_sStackPath); }
            private set { SetField(ref ItemInfo.m_sStackPath, value, () => StackPath); }
        }

        #endregion StackPath

        #region Description

        public string Description
        {
            get { return GetFieldValue(ref ItemInfo.m_sDescription); }
            private set { SetField(ref ItemInfo.m_sDescription, value, () => Description); }
        }

        #endregion Description

        #region DescriptionError

        public string DescriptionError
        {
            get { return GetFieldValue(ref ItemInfo.m_sDescriptionError); }
            private set { SetField(ref ItemInfo.m_sDescriptionError, value, () => DescriptionError); }
        }

        #endregion DescriptionError

        #region Date

        /// <summary>
        /// The date is kept and shown as a string; it is not parsed here, so any formatting comes
        /// from whoever fills the record.
        /// </summary>
        public string Date
        {
            get { return GetFieldValue(ref ItemInfo.m_sDate); }
            private set { SetField(ref ItemInfo.m_sDate, value, () => Date); }
        }

        #endregion Date

        #region Status

        /// <summary>
        /// Enum, int, float and plain bool getters return the field directly and skip
        /// GetFieldValue, which this class applies only to strings. For Status, Update treats
        /// EStackStatus_UNKOWN as "no new value", so an incoming unknown status keeps the one
        /// already shown.
        /// </summary>
        public SiEStackStatus Status
        {
            get { return ItemInfo.m_eStatus; }
            private set { SetField(ref ItemInfo.m_eStatus, value, () => Status); }
        }

        #endregion Status

        #region MaterialCompany

        public string MaterialCompany
        {
            get { return GetFieldValue(ref ItemInfo.m_sMaterialCompany); }
            private set { SetField(ref ItemInfo.m_sMaterialCompany, value, () => MaterialCompany); }
        }

        #endregion MaterialCompany

        #region MaterialCompanyID

        /// <summary>
        /// Update copies the three ID fields (company, material, material type) and BlockID on
        /// every call. An incoming 0 therefore replaces a real ID, unlike the matching name
        /// strings, which are kept when null or ignore-marked.
        /// </summary>
        public int MaterialCompanyID
        {
            get { return ItemInfo.m_iMaterialCompanyID; }
            private set { SetField(ref ItemInfo.m_iMaterialCompanyID, value, () => MaterialCompanyID); }
        }

        #endregion MaterialCompanyID

        #region MaterialName

        public string MaterialName
        {
            get { return GetFieldValue(ref ItemInfo.m_sMaterialName); }
            private set { SetField(ref ItemInfo.m_sMaterialName, value, () => MaterialName); }
        }

        #endregion MaterialName

        #region MaterialID

        public int MaterialID
        {
            get { return ItemInfo.m_iMaterialID; }
            private set { SetField(ref ItemInfo.m_iMaterialID, value, () => MaterialID); }
        }

        #endregion MaterialID

        #region MaterialType

        public string MaterialType
        {
            get { return GetFieldValue(ref ItemInfo.m_sMaterialType); }
            private set { SetField(ref ItemInfo.m_sMaterialType, value, () => MaterialType); }
        }

        #endregion MaterialType

        #region MaterialTypeID

        public int MaterialTypeID
        {
            get { return ItemInfo.m_iMaterialTypeID; }
            private set { SetField(ref ItemInfo.m_iMaterialTypeID, value, () => MaterialTypeID); }
        }

        #endregion MaterialTypeID

        #region BlockName

        public string BlockName
        {
            get { return GetFieldValue(ref ItemInfo.m_sBlockName); }
            private set { SetField(ref ItemInfo.m_sBlockName, value, () => BlockName); }
        }

        #endregion BlockName

        #region BlockID

        public int BlockID
        {
            get { return ItemInfo.m_iBlockID; }
            private set { SetField(ref ItemInfo.m_iBlockID, value, () => BlockID); }
        }

        #endregion BlockID

        #region Technican

        public string Technican
        {
            get { return GetFieldValue(ref ItemInfo.m_sTechnican); }
            private set { SetField(ref ItemInfo.m_sTechnican, value, () => Technican); }
        }

        #endregion Technican

        #region DeviceName

        public string DeviceName
        {
            get { return GetFieldValue(ref ItemInfo.m_sDeviceName); }
            private set { SetField(ref ItemInfo.m_sDeviceName, value, () => DeviceName); }
        }

        #endregion DeviceName

        #region GUIDStackThumbnail

        public string GUIDStackThumbnail
        {
            get { return GetFieldValue(ref ItemInfo.m_sGUIDStackThumbnail); }
            private set { SetField(ref ItemInfo.m_sGUIDStackThumbnail, value, () => GUIDStackThumbnail); }
        }

        #endregion GUIDStackThumbnail

        #region RequiredBlockLength

        /// <summary>
        /// Update copies both block lengths with no check. For example, an update carrying 0.0 for
        /// ResidualBlockLength sets the shown residual length to 0.0 rather than keeping the
        /// earlier value.
        /// </summary>
        public float RequiredBlockLength
        {
            get { return ItemInfo.m_fRequiredBlockLength; }
            private set { SetField(ref ItemInfo.m_fRequiredBlockLength, value, () => RequiredBlockLength); }
        }

        #endregion RequiredBlockLength

        #region ResidualBlockLength

        public float ResidualBlockLength
        {
            get { return ItemInfo.m_fResidualBlockLength; }
            private set { SetField(ref ItemInfo.m_fResidualBlockLength, value, () => ResidualBlockLength); }
        }

        #endregion ResidualBlockLength

        #region ShowBlockLength

        /// <summary>
        /// This flag is a plain bool in the record and Update always copies it. The other Show...
        /// flags are nullable and copied only when they have a value.
        /// </summary>
        public bool ShowBlockLength
        {
            get { return ItemInfo.m_bShowBlockLength; }
            private set { SetField(ref ItemInfo.m_bShowBlockLength, value, () => ShowBlockLength); }
        }

        #endregion ShowBlockLength

        #region BlockLengthUnit

        public string BlockLengthUnit
        {
            get { return GetFieldValue(ref ItemInfo.m_sBlockLengthUnit); }
            private set { SetField(ref ItemInfo.m_sBlockLengthUnit, value, () => BlockLengthUnit); }
        }

        #endregion BlockLengthUnit

        #region IsOnStackEditCard

        /// <summary>
        /// The backing field is nullable; comparing with true makes a null read as false. The
        /// setter takes a plain bool, so once Update has set a value, the view model never writes
        /// null back.
        /// </summary>
        public bool IsOnStackEditCard
        {
            get { return ItemInfo.m_isOnStackEditCard == true; }
            private set { SetField(ref ItemInfo.m_isOnStackEditCard, value, () => IsOnStackEditCard); }
        }

        #endregion IsOnStackEditCard

        #region DescriptionEditCard

        public string DescriptionEditCard
        {
            get { return GetFieldValue(ref ItemInfo.m_sDescriptionEditCard); }
            private set { SetField(ref ItemInfo.m_sDescriptionEditCard, value, () => DescriptionEditCard); }
        }

        #endregion DescriptionEditCard

        #region IsUserInputValid

        /// <summary>
        /// Update copies this flag on every call, so an update that leaves m_bUserInputValid at
        /// false marks the input invalid.
        /// </summary>
        public bool IsUserInputValid
        {
            get { return ItemInfo.m_bUserInputValid; }
            private set { SetField(ref ItemInfo.m_bUserInputValid, value, () => IsUserInputValid); }
        }

        #endregion IsUserInputValid

        #region DisplayType

        /// <summary>
        /// Update always copies the display type with no sentinel check, unlike Status and
        /// StackMode.
        /// </summary>
        public SiEStackDisplayType DisplayType
        {
            get { return ItemInfo.m_eDisplayType; }
            private set { SetField(ref ItemInfo.m_eDisplayType, value, () => DisplayType); }
        }

        #endregion DisplayType

        #region RemainingBlockName

        public string RemainingBlockName
        {
            get { return GetFieldValue(ref ItemInfo.m_sRemainingBlockName); }
            private set { SetField(ref ItemInfo.m_sRemainingBlockName, value, () => RemainingBlockName); }
        }

        #endregion RemainingBlockName

        #region RemainingBlockNameError

        public string RemainingBlockNameError
        {
            get { return GetFieldValue(ref ItemInfo.m_sRemainingBlockNameError); }
            private set { SetField(ref ItemInfo.m_sRemainingBlockNameError, value, () => RemainingBlockNameError); }
        }

        #endregion RemainingBlockNameError

        #region ShowRemainingBlockName

        /// <summary>
        /// Nullable like IsOnStackEditCard: null reads as false, and Update changes it only when
        /// the incoming value is non-null.
        /// </summary>
        public bool ShowRemainingBlockName
        {
            get { return ItemInfo.m_tsShowRemainingBlockName == true; }
            private set { SetField(ref ItemInfo.m_tsShowRemainingBlockName, value, () => ShowRemainingBlockName); }
        }

        #endregion ShowRemainingBlockName

        #region StackMode

        /// <summary>
        /// Update skips an incoming EStackModeType_AUTOMATIC and treats it as "no new value". Once
        /// another mode is stored, an update carrying AUTOMATIC leaves that mode in place.
        /// </summary>
        public SiEStackModeType StackMode
        {
            get { return ItemInfo.m_eStackMode; }
            private set { SetField(ref ItemInfo.m_eStackMode, value, () => StackMode); }
        }

        #endregion StackMode

        #region MachineType

        /// <summary>
        /// Kept in this class instead of the record, so swapping ItemInfo does not reset it; only
        /// Update changes it, from the first entry of the incoming list.
        /// </summary>
        private SiEDeviceType _machineType;
        public SiEDeviceType MachineType
        {
            get { return _machineType; }
            private set { SetField(ref _machineType, value, () => MachineType); }
        }
        #endregion MachineType

        #region MachineTypeList
        /// <summary>
        /// Also kept outside the record. The list reference is stored as given, and the setter does
        /// not copy it.
        /// </summary>
        private List<SiSDeviceTypeItem> _machineTypeList;
        public List<SiSDeviceTypeItem> MachineTypeList
        {
            get { return _machineTypeList; }
            // The setter is public and raises the notification by string name with no equality
            // check, so each assignment notifies, even with the same reference or null.
            set
            {
                _machineTypeList = value;
                OnPropertyChanged("MachineTypeList");
            }
        }
        #endregion MachineTypeList

        #region IsMachineTypeSelectionActive

        /// <summary>
        /// Nullable flag: null reads as false, and Update writes it only when the incoming value is
        /// non-null.
        /// </summary>
        public bool IsMachineTypeSelectionActive
        {
            get { return ItemInfo.m_bMachineTypeSelectionActive == true; }
            private set { SetField(ref ItemInfo.m_bMachineTypeSelectionActive, value, () => IsMachineTypeSelectionActive); }
        }

        #endregion IsMachineTypeSelectionActive

        #region BlowFactorX

        /// <summary>
        /// Update copies the three blow factors together and unconditionally, so X, Y and Z always
        /// come from the same update.
        /// </summary>
        public float BlowFactorX
        {
            get { return ItemInfo.m_fBlowFactorX; }
            private set { SetField(ref ItemInfo.m_fBlowFactorX, value, () => BlowFactorX); }
        }

        #endregion BlowFactorX

        #region BlowFactorY

        public float BlowFactorY
        {
            get { return ItemInfo.m_fBlowFactorY; }
            private set { SetField(ref ItemInfo.m_fBlowFactorY, value, () => BlowFactorY); }
        }

        #endregion BlowFactorY

        #region BlowFactorZ

        public float BlowFactorZ
        {
            get { return ItemInfo.m_fBlowFactorZ; }
            private set { SetField(ref ItemInfo.m_fBlowFactorZ, value, () => BlowFactorZ); }
        }

        #endregion BlowFactorZ

        #region BlowFactorBarcode

        /// <summary>
        /// The barcode string follows the usual string rule: a null or ignore-marked incoming value
        /// keeps the current barcode.
        /// </summary>
        public string BlowFactorBarcode
        {
            get { return GetFieldValue(ref ItemInfo.m_sBlowFactorBarcode); }
            private set { SetField(ref ItemInfo.m_sBlowFactorBarcode, value, () => BlowFactorBarcode); }
        }

        #endregion BlowFactorBarcode

        #region ShowBlowFactor

        public bool ShowBlowFactor
        {
            get { return ItemInfo.m_tsShowBlowFactor == true; }
            private set { SetField(ref ItemInfo.m_tsShowBlowFactor, value, () => ShowBlowFactor); }
        }

        #endregion ShowBlowFactor

        #region BatchNumber

        public string BatchNumber
        {
            get { return GetFieldValue(ref ItemInfo.m_sBatchNumber); }
            private set { SetField(ref ItemInfo.m_sBatchNumber, value, () => BatchNumber); }
        }

        #endregion BatchNumber

        #region ShowBatchNumber

        public bool ShowBatchNumber
        {
            get { return ItemInfo.m_tsShowBatchNumber == true; }
            private set { SetField(ref ItemInfo.m_tsShowBatchNumber, value, () => ShowBatchNumber); }
        }

        #endregion ShowBatchNumber

        #region ColorHEXRGB

        public string ColorHEXRGB
        {
            get { return GetFieldValue(ref ItemInfo.m_sColorHEXRGB); }
            private set { SetField(ref ItemInfo.m_sColorHEXRGB, value, () => ColorHEXRGB); }
        }

        #endregion ColorHEXRGB

        #region ShowColor

        public bool ShowColor
        {
            get { return ItemInfo.m_tsShowColor == true; }
            private set { SetField(ref ItemInfo.m_tsShowColor, value, () => ShowColor); }
        }

        #endregion ShowColor

        #region BlockColor

        public string BlockColor
        {
            get { return GetFieldValue(ref ItemInfo.m_sBlockColor); }
            private set { SetField(ref ItemInfo.m_sBlockColor, value, () => BlockColor); }
        }

        #endregion BlockColor

        #region ShowOpen

        /// <summary>
        /// The Show... and Enable... button properties read the isVisible or isEnabled member of
        /// the record's button entries. Those members are nullable, so a null state reads as false
        /// (hidden or disabled) until an update supplies a value.
        /// </summary>
        public bool ShowOpen
        {
            get { return ItemInfo.m_openButton.isVisible == true; }
            private set { SetField(ref ItemInfo.m_openButton.isVisible, value, () => ShowOpen); }
        }

        #endregion ShowOpen

        #region ShowExport

        public bool ShowExport
        {
            get { return ItemInfo.m_exportButton.isVisible == true; }
            private set { SetField(ref ItemInfo.m_exportButton.isVisible, value, () => ShowExport); }
        }

        #endregion ShowExport

        #region ShowDelete

        public bool ShowDelete
        {
            get { return ItemInfo.m_deleteButton.isVisible == true; }
            private set { SetField(ref ItemInfo.m_deleteButton.isVisible, value, () => ShowDelete); }
        }

        #endregion ShowDelete

        #region ShowArchive

        public bool ShowArchive
        {
            get { return ItemInfo.m_archiveButton.isVisible == true; }
            private set { SetField(ref ItemInfo.m_archiveButton.isVisible, value, () => ShowArchive); }
        }

        #endregion ShowArchive

        #region EnableOpen

        /// <summary>
        /// Enable... properties mirror the Show... ones but use isEnabled. Update sets each of the
        /// two flags on its own, so an update can change visibility without touching enablement.
        /// </summary>
        public bool EnableOpen
        {
            get { return ItemInfo.m_openButton.isEnabled == true; }
            private set { SetField(ref ItemInfo.m_openButton.isEnabled, value, () => EnableOpen); }
        }

        #endregion EnableOpen

        #region EnableExport

        public bool EnableExport
        {
            get { return ItemInfo.m_exportButton.isEnabled == true; }
            private set { SetField(ref ItemInfo.m_exportButton.isEnabled, value, () => EnableExport); }
        }

        #endregion EnableExport

        #region EnableDelete

        public bool EnableDelete
        {
            get { return ItemInfo.m_deleteButton.isEnabled == true; }
            private set { SetField(ref ItemInfo.m_deleteButton.isEnabled, value, () => EnableDelete); }
        }

        #endregion EnableDelete

        #region EnableArchive

        public bool EnableArchive
        {
            get { return ItemInfo.m_archiveButton.isEnabled == true; }
            private set { SetField(ref ItemInfo.m_archiveButton.isEnabled, value, () => EnableArchive); }
        }

        #endregion EnableArchive

        #region ...Ctor...

        /// <summary>
        /// Passes the record to the base class; this class adds no setup. MachineType starts at its
        /// enum default and MachineTypeList starts as null until Update sets them.
        /// </summary>
        public SiCStackOrderInfoViewModel(SiSStackOrderInfo itemInfo)
            : base(itemInfo)
        {
        }

        #endregion ...Ctor...

        #region ...override method

        /// <summary>
        /// Runs when the whole ItemInfo record is replaced. Because the getters read straight from
        /// the record, every record-backed property changes at once, and each one is raised here so
        /// bound controls refresh.
        /// </summary>
        protected override void OnItemInfoChanged(SiSStackOrderInfo oldValue, SiSStackOrderInfo newValue)
        {
            // The base handler runs first, so base-class state for the new record is in place
            // before any property is re-announced.
            base.OnItemInfoChanged(oldValue, newValue);
            OnPropertyChanged(() => StackOrderID);
            OnPropertyChanged(() => StackPath);
            OnPropertyChanged(() => Description);
            OnPropertyChanged(() => DescriptionError);
            OnPropertyChanged(() => Date);
            OnPropertyChanged(() => Status);
            OnPropertyChanged(() => MaterialCompany);
            OnPropertyChanged(() => MaterialCompanyID);
            OnPropertyChanged(() => MaterialName);
            OnPropertyChanged(() => MaterialID);
            OnPropertyChanged(() => MaterialType);
            OnPropertyChanged(() => MaterialTypeID);
            OnPropertyChanged(() => BlockName);
            OnPropertyChanged(() => BlockID);
            OnPropertyChanged(() => Technican);
            OnPropertyChanged(() => DeviceName);
            OnPropertyChanged(() => GUIDStackThumbnail);
            OnPropertyChanged(() => RequiredBlockLength);
            OnPropertyChanged(() => ResidualBlockLength);
            OnPropertyChanged(() => ShowBlockLength);
            OnPropertyChanged(() => BlockLengthUnit);
            OnPropertyChanged(() => IsOnStackEditCard);
            OnPropertyChanged(() => DescriptionEditCard);
            OnPropertyChanged(() => IsUserInputValid);
            OnPropertyChanged(() => DisplayType);
            OnPropertyChanged(() => RemainingBlockName);
            OnPropertyChanged(() => RemainingBlockNameError);
            OnPropertyChanged(() => ShowRemainingBlockName);
            OnPropertyChanged(() => StackMode);
            // MachineType is raised here even though its value comes from this class and does not
            // change with the record; bindings just re-read the same value.
            OnPropertyChanged(() => MachineType);
            OnPropertyChanged(() => IsMachineTypeSelectionActive);
            OnPropertyChanged(() => BlowFactorX);
            OnPropertyChanged(() => BlowFactorY);
            OnPropertyChanged(() => BlowFactorZ);
            OnPropertyChanged(() => BlowFactorBarcode);
            OnPropertyChanged(() => ShowBlowFactor);
            OnPropertyChanged(() => BatchNumber);
            OnPropertyChanged(() => ShowBatchNumber);
            OnPropertyChanged(() => ColorHEXRGB);
            OnPropertyChanged(() => ShowColor);
            OnPropertyChanged(() => BlockColor);
            OnPropertyChanged(() => ShowOpen);
            OnPropertyChanged(() => ShowExport);
            OnPropertyChanged(() => ShowDelete);
            OnPropertyChanged(() => EnableOpen);
            OnPropertyChanged(() => EnableExport);
            OnPropertyChanged(() => EnableDelete);
            OnPropertyChanged(() => EnableArchive);
            // MachineTypeList is not in this list, so replacing the record does not notify its
            // binding; the list only changes and notifies through its own setter.
            OnPropertyChanged(() => ShowArchive);
        }

        #endregion ...override method

        /// <summary>
        /// Merges a partial record into the current state through the private setters, so each
        /// assignment goes through SetField. Unset is marked per kind: a null string or one that
        /// SiSStringTemplates.IsIgnore accepts, a null nullable bool, EStackStatus_UNKOWN, or
        /// EStackModeType_AUTOMATIC. Numbers, plain bools, DisplayType and MachineTypeList carry no
        /// such marker and are always overwritten.
        /// </summary>
        public override void Update(SiSStackOrderInfo updateInfo)
        {
            // The base update runs before any field here is merged.
            base.Update(updateInfo);
            // Both checks are needed: the null test keeps a missing string, and IsIgnore keeps a
            // string that is marked to be skipped. Example: m_sStackOrderID null leaves
            // StackOrderID unchanged, while any other value passes both tests and replaces it.
            if ((updateInfo.m_sStackOrderID != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sStackOrderID)))
            {
                StackOrderID = updateInfo.m_sStackOrderID;
            }
            if ((updateInfo.m_sStackPath != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sStackPath)))
            {
                StackPath = updateInfo.m_sStackPath;
            }
            if ((updateInfo.m_sDescription != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sDescription)))
            {
                Description = updateInfo.m_sDescription;
            }
            if ((updateInfo.m_sDescriptionError != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sDescriptionError)))
            {
                DescriptionError = updateInfo.m_sDescriptionError;
            }
            if ((updateInfo.m_sDate != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sDate)))
            {
                Date = updateInfo.m_sDate;
            }
            // The unknown status acts as the "no value" marker, so an update cannot set Status to
            // unknown.
            if (updateInfo.m_eStatus != SiEStackStatus.EStackStatus_UNKOWN)
            {
                Status = updateInfo.m_eStatus;
            }
            if ((updateInfo.m_sMaterialCompany != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialCompany)))
            {
                MaterialCompany = updateInfo.m_sMaterialCompany;
            }
            // Unlike the company name just above, the ID has no skip rule and is copied as is,
            // including 0.
            MaterialCompanyID = updateInfo.m_iMaterialCompanyID;
            if ((updateInfo.m_sMaterialName != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName)))
            {
                MaterialName = updateInfo.m_sMaterialName;
            }
            MaterialID = updateInfo.m_iMaterialID;
            if ((updateInfo.m_sMaterialType != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialType)))
            {
                MaterialType = updateInfo.m_sMaterialType;
            }
            MaterialTypeID = updateInfo.m_iMaterialTypeID;
            if ((updateInfo.m_sBlockName != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sBlockName)))
            {
                BlockName = updateInfo.m_sBlockName;
            }
            BlockID = updateInfo.m_iBlockID;
            if ((updateInfo.m_sTechnican != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sTechnican)))
            {
                Technican = updateInfo.m_sTechnican;
            }
            if ((updateInfo.m_sDeviceName != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sDeviceName)))
            {
                DeviceName = updateInfo.m_sDeviceName;
            }
            if ((updateInfo.m_sGUIDStackThumbnail != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDStackThumbnail)))
            {
                GUIDStackThumbnail = updateInfo.m_sGUIDStackThumbnail;
            }
            // Both lengths and the plain ShowBlockLength flag are copied with no skip rule.
            RequiredBlockLength = updateInfo.m_fRequiredBlockLength;
            ResidualBlockLength = updateInfo.m_fResidualBlockLength;
            ShowBlockLength = updateInfo.m_bShowBlockLength;
            if ((updateInfo.m_sBlockLengthUnit != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sBlockLengthUnit)))
            {
                BlockLengthUnit = updateInfo.m_sBlockLengthUnit;
            }
            // Nullable bools follow one rule: copy only when the value is present, then cast to
            // bool for the setter. Example: null keeps IsOnStackEditCard as it was, and false sets
            // it to false.
            if (updateInfo.m_isOnStackEditCard != null)
            {
                IsOnStackEditCard = (bool)updateInfo.m_isOnStackEditCard;
            }
            if ((updateInfo.m_sDescriptionEditCard != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sDescriptionEditCard)))
            {
                DescriptionEditCard = updateInfo.m_sDescriptionEditCard;
            }
            // These two have no "unset" marker and are taken from the update every time.
            IsUserInputValid = updateInfo.m_bUserInputValid;
            DisplayType = updateInfo.m_eDisplayType;
            if ((updateInfo.m_sRemainingBlockName != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sRemainingBlockName)))
            {
                RemainingBlockName = updateInfo.m_sRemainingBlockName;
            }
            if ((updateInfo.m_sRemainingBlockNameError != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sRemainingBlockNameError)))
            {
                RemainingBlockNameError = updateInfo.m_sRemainingBlockNameError;
            }
            if (updateInfo.m_tsShowRemainingBlockName != null)
            {
                ShowRemainingBlockName = (bool)updateInfo.m_tsShowRemainingBlockName;
            }
            // The mode changes only to a value other than EStackModeType_AUTOMATIC.
            if (updateInfo.m_eStackMode != SiEStackModeType.EStackModeType_AUTOMATIC)
            {
                StackMode = updateInfo.m_eStackMode;
            }
            // MachineType follows the first entry of the list, but only when that entry is a
            // concrete type; an empty list or an ALL entry keeps the previous MachineType. This
            // test runs before the list is replaced and reads the incoming list; a null list keeps
            // the previous MachineType.
            if (updateInfo.m_eMachineTypeList != null && updateInfo.m_eMachineTypeList.Count > 0 && updateInfo.m_eMachineTypeList[0].m_eDeviceType != SiEDeviceType.EDeviceType_ALL)
            {
                MachineType = updateInfo.m_eMachineTypeList[0].m_eDeviceType;
            }
            // Assigned on every call with no null check, so an update without a list clears
            // MachineTypeList to null even though the test above kept MachineType. The setter
            // always raises its notification.
            MachineTypeList = updateInfo.m_eMachineTypeList;
            if (updateInfo.m_bMachineTypeSelectionActive!=null)
            {
                IsMachineTypeSelectionActive = (bool)updateInfo.m_bMachineTypeSelectionActive;
            }
            // The blow factors are copied unconditionally; the barcode and its visibility flag
            // below follow the string and nullable-bool rules.
            BlowFactorX = updateInfo.m_fBlowFactorX;
            BlowFactorY = updateInfo.m_fBlowFactorY;
            BlowFactorZ = updateInfo.m_fBlowFactorZ;
            if ((updateInfo.m_sBlowFactorBarcode != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sBlowFactorBarcode)))
            {
                BlowFactorBarcode = updateInfo.m_sBlowFactorBarcode;
            }
            if (updateInfo.m_tsShowBlowFactor != null)
            {
                ShowBlowFactor = (bool)updateInfo.m_tsShowBlowFactor;
            }
            // Batch number and colour use the same pairing as the blow factor: a string copied
            // when present and not ignore-marked, and a nullable Show... flag copied only when it
            // has a value.
            if ((updateInfo.m_sBatchNumber != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sBatchNumber)))
            {
                BatchNumber = updateInfo.m_sBatchNumber;
            }
            if (updateInfo.m_tsShowBatchNumber != null)
            {
               ShowBatchNumber = (bool)updateInfo.m_tsShowBatchNumber;
            }
            if ((updateInfo.m_sColorHEXRGB != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sColorHEXRGB)))
            {
                ColorHEXRGB = updateInfo.m_sColorHEXRGB;
            }
            if (updateInfo.m_tsShowColor != null)
            {
                ShowColor = (bool)updateInfo.m_tsShowColor;
            }
            if ((updateInfo.m_sBlockColor != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sBlockColor)))
            {
                BlockColor = updateInfo.m_sBlockColor;
            }
            // Each of the eight button flags (visible and enabled for open, export, delete and
            // archive) is checked on its own. An update that sets only m_deleteButton.isEnabled
            // therefore changes EnableDelete and leaves every other button state as it was.
            if (updateInfo.m_openButton.isVisible != null)
            {
                ShowOpen = (bool)updateInfo.m_openButton.isVisible;
            }
            if (updateInfo.m_exportButton.isVisible != null)
            {
                ShowExport = (bool)updateInfo.m_exportButton.isVisible;
            }
            if (updateInfo.m_deleteButton.isVisible != null)
            {
                ShowDelete = (bool)updateInfo.m_deleteButton.isVisible;
            }
            if (updateInfo.m_openButton.isEnabled != null)
            {
                EnableOpen = (bool)updateInfo.m_openButton.isEnabled;
            }
            if (updateInfo.m_exportButton.isEnabled != null)
            {
                EnableExport = (bool)updateInfo.m_exportButton.isEnabled;
            }
            if (updateInfo.m_deleteButton.isEnabled != null)
            {
               EnableDelete = (bool)updateInfo.m_deleteButton.isEnabled;
            }
            // The archive button's enabled flag is merged before its visible flag, the reverse of
            // the other buttons; each flag still follows the same present-value rule.
            if (updateInfo.m_archiveButton.isEnabled != null)
            {
                EnableArchive = (bool)updateInfo.m_archiveButton.isEnabled;
            }
            if (updateInfo.m_archiveButton.isVisible != null)
            {
                ShowArchive = (bool)updateInfo.m_archiveButton.isVisible;
            }

        }

    }
}
