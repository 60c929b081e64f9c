/*
 * Holds the bindable state of one stack order and refreshes it from SiSStackOrderInfo updates.
 * OnUpdate copies each field of an update into a property, and setters notify only on a real
 * change, in the order OnUpdate assigns them. Strings, nullable flags, Status and StackMode can be
 * skipped by sending null, the string ignore marker or the enum's Ignore member. Numbers, plain
 * bools, DisplayType and the lists are overwritten every time. The four button items are stored
 * and also passed to their own child view models before the base update runs.
 */
namespace SiCommonGUI.ViewModel.Data
{
    using System.Collections.Generic;
    using SSG = System.Collections.Generic;
    using VelleVan.Consts;

    public abstract partial class _SiCStackOrderInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSStackOrderInfo>
    {
        private string _stackOrderID;

        private string _stackPath;

        private string _description;

        /// <summary>
        /// Set from m_sDescriptionError only when that string is non-null and not ignore-marked, so
        /// an update can never reset it to null. Clearing it requires sending another value that
        /// passes both checks.
        /// </summary>
        private string _descriptionError;
                                                                                                                        public virtual string DescriptionError
        {
            get
            {
                return _descriptionError;
            }
            set
            {
                // Strings compare by content, so writing the same error text again does not
                // notify.
                if (_descriptionError != value)
                {
                    _descriptionError = value;
                    OnPropertyChanged("DescriptionError");
                }
            }
        }

        private string _date;

        private VelleVan.Consts.SiEStackStatus _status;

        private string _materialCompany;

        private int _materialCompanyID;

        private string _materialName;

        private int _materialID;

        private string _materialType;

        private int _materialTypeID;

        private string _blockName;

        private int _blockID;

        private string _blockColor;

        private string _technican;

        private string _deviceName;

        private string _gUIDStackThumbnail;

        private float _requiredBlockLength;

        private float _residualBlockLength;

        private bool _showBlockLength;

        private string _blockLengthUnit;

        /// <summary>
        /// The incoming flag is compared against null: null leaves this value as it is, and any
        /// other value is cast and applied.
        /// </summary>
        private bool _isOnStackEditCard;
                                                                                                                        public virtual bool IsOnStackEditCard
        {
            get
            {
                return _isOnStackEditCard;
            }
            set
            {
                if (_isOnStackEditCard != value)
                {
                    _isOnStackEditCard = value;
                    OnPropertyChanged("IsOnStackEditCard");
                }
            }
        }

        /// <summary>
        /// Follows the same string rule as Description: null or the ignore marker keeps the old
        /// text.
        /// </summary>
        private string _descriptionEditCard;
                                                                                                                        public virtual string DescriptionEditCard
        {
            get
            {
                return _descriptionEditCard;
            }
            set
            {
                if (_descriptionEditCard != value)
                {
                    _descriptionEditCard = value;
                    OnPropertyChanged("DescriptionEditCard");
                }
            }
        }

        /// <summary>
        /// Overwritten on every update with no skip case, so an update carrying false marks the
        /// input invalid whatever the previous state was.
        /// </summary>
        private bool _userInputValid;
                                                                                                                        public virtual bool UserInputValid
        {
            get
            {
                return _userInputValid;
            }
            set
            {
                if (_userInputValid != value)
                {
                    _userInputValid = value;
                    OnPropertyChanged("UserInputValid");
                }
            }
        }

        private VelleVan.Consts.SiEStackDisplayType _displayType;

        private string _remainingBlockName;

        /// <summary>
        /// Like DescriptionError, it changes only for a non-null, non-ignored string, so the error
        /// text persists across updates that send null.
        /// </summary>
        private string _remainingBlockNameError;
                                                                                                                        public virtual string RemainingBlockNameError
        {
            get
            {
                return _remainingBlockNameError;
            }
            set
            {
                if (_remainingBlockNameError != value)
                {
                    _remainingBlockNameError = value;
                    OnPropertyChanged("RemainingBlockNameError");
                }
            }
        }

        /// <summary>
        /// Fed from m_tsShowRemainingBlockName: null keeps the current visibility, while true or
        /// false replaces it.
        /// </summary>
        private bool _showRemainingBlockName;
                                                                                                                        public virtual bool ShowRemainingBlockName
        {
            get
            {
                return _showRemainingBlockName;
            }
            set
            {
                if (_showRemainingBlockName != value)
                {
                    _showRemainingBlockName = value;
                    OnPropertyChanged("ShowRemainingBlockName");
                }
            }
        }

        /// <summary>
        /// OnUpdate skips SiEStackModeType.Ignore, so an update never stores that member here; any
        /// other member replaces the mode.
        /// </summary>
        private VelleVan.Consts.SiEStackModeType _stackMode;
                                                                                                                        public virtual VelleVan.Consts.SiEStackModeType StackMode
        {
            get
            {
                return _stackMode;
            }
            set
            {
                if (_stackMode != value)
                {
                    _stackMode = value;
                    OnPropertyChanged("StackMode");
                }
            }
        }

        /// <summary>
        /// List properties compare references. Assigning a new list with equal contents still
        /// raises a notification. Adding to or removing from the stored list raises none, because
        /// the setter is never reached.
        /// </summary>
        private System.Collections.Generic.List<string> _sJobPathList;
                                                                                                                        public virtual System.Collections.Generic.List<string> SJobPathList
        {
            get
            {
                return _sJobPathList;
            }
            set
            {
                if (_sJobPathList != value)
                {
                    _sJobPathList = value;
                    OnPropertyChanged("SJobPathList");
                }
            }
        }

        /// <summary>
        /// OnUpdate assigns this list and the other two option lists on every update without a null
        /// check, so an update carrying a null list replaces the stored one with null.
        /// </summary>
        private System.Collections.Generic.List<VelleVan.Consts.SiSDeviceTypeItem> _eMachineTypeList;
                                                                                                                        public virtual System.Collections.Generic.List<VelleVan.Consts.SiSDeviceTypeItem> EMachineTypeList
        {
            get
            {
                return _eMachineTypeList;
            }
            set
            {
                if (_eMachineTypeList != value)
                {
                    _eMachineTypeList = value;
                    OnPropertyChanged("EMachineTypeList");
                }
            }
        }

        /// <summary>
        /// As with the machine types, the elements of this list are stored without being read or
        /// checked here.
        /// </summary>
        private System.Collections.Generic.List<VelleVan.Consts.SiSPrintingModeItem> _ePrintingModeList;
                                                                                                                        public virtual System.Collections.Generic.List<VelleVan.Consts.SiSPrintingModeItem> EPrintingModeList
        {
            get
            {
                return _ePrintingModeList;
            }
            set
            {
                if (_ePrintingModeList != value)
                {
                    _ePrintingModeList = value;
                    OnPropertyChanged("EPrintingModeList");
                }
            }
        }

        private System.Collections.Generic.List<VelleVan.Consts.SiSPrinterPixelSizeItem> _ePrinterPixelSizeList;
                                                                                                                        public virtual System.Collections.Generic.List<VelleVan.Consts.SiSPrinterPixelSizeItem> EPrinterPixelSizeList
        {
            get
            {
                return _ePrinterPixelSizeList;
            }
            set
            {
                if (_ePrinterPixelSizeList != value)
                {
                    _ePrinterPixelSizeList = value;
                    OnPropertyChanged("EPrinterPixelSizeList");
                }
            }
        }

        /// <summary>
        /// The three selection flags come from inputs compared against null. Each one is applied
        /// only when its own input is non-null, whatever the other flags or the option lists
        /// contain.
        /// </summary>
        private bool _machineTypeSelectionActive;
                                                                                                                        public virtual bool MachineTypeSelectionActive
        {
            get
            {
                return _machineTypeSelectionActive;
            }
            set
            {
                if (_machineTypeSelectionActive != value)
                {
                    _machineTypeSelectionActive = value;
                    OnPropertyChanged("MachineTypeSelectionActive");
                }
            }
        }

        private bool _printingModeSelectionActive;
                                                                                                                        public virtual bool PrintingModeSelectionActive
        {
            get
            {
                return _printingModeSelectionActive;
            }
            set
            {
                if (_printingModeSelectionActive != value)
                {
                    _printingModeSelectionActive = value;
                    OnPropertyChanged("PrintingModeSelectionActive");
                }
            }
        }

        private bool _printerPixelSizeSelectionActive;
                                                                                                                        public virtual bool PrinterPixelSizeSelectionActive
        {
            get
            {
                return _printerPixelSizeSelectionActive;
            }
            set
            {
                if (_printerPixelSizeSelectionActive != value)
                {
                    _printerPixelSizeSelectionActive = value;
                    OnPropertyChanged("PrinterPixelSizeSelectionActive");
                }
            }
        }

        private float _blowFactorX;

        private float _blowFactorY;

        private float _blowFactorZ;

        private string _blowFactorBarcode;

        /// <summary>
        /// ShowBlowFactor, ShowBatchNumber and ShowColor change only for a non-null input. The blow
        /// factor values themselves are overwritten on every update, so they can change while the
        /// flag stays the same.
        /// </summary>
        private bool _showBlowFactor;
                                                                                                                        public virtual bool ShowBlowFactor
        {
            get
            {
                return _showBlowFactor;
            }
            set
            {
                if (_showBlowFactor != value)
                {
                    _showBlowFactor = value;
                    OnPropertyChanged("ShowBlowFactor");
                }
            }
        }

        private string _batchNumber;

        private bool _showBatchNumber;
                                                                                                                        public virtual bool ShowBatchNumber
        {
            get
            {
                return _showBatchNumber;
            }
            set
            {
                if (_showBatchNumber != value)
                {
                    _showBatchNumber = value;
                    OnPropertyChanged("ShowBatchNumber");
                }
            }
        }

        /// <summary>
        /// Stored exactly as received; the setter does no parsing or checking of the color text.
        /// </summary>
        private string _colorHEXRGB;
                                                                                                                        public virtual string ColorHEXRGB
        {
            get
            {
                return _colorHEXRGB;
            }
            set
            {
                if (_colorHEXRGB != value)
                {
                    _colorHEXRGB = value;
                    OnPropertyChanged("ColorHEXRGB");
                }
            }
        }

        private bool _showColor;
                                                                                                                        public virtual bool ShowColor
        {
            get
            {
                return _showColor;
            }
            set
            {
                if (_showColor != value)
                {
                    _showColor = value;
                    OnPropertyChanged("ShowColor");
                }
            }
        }

        /// <summary>
        /// OnUpdate assigns the button item even when it is null, and in the same step hands it to
        /// OpenButtonVM, so this property and the child view model receive the same instance.
        /// </summary>
        private VelleVan.Consts.SiSItemInfoBase _openButton;
                                                                                                                        public virtual VelleVan.Consts.SiSItemInfoBase OpenButton
        {
            get
            {
                return _openButton;
            }
            set
            {
                if (_openButton != value)
                {
                    _openButton = value;
                    OnPropertyChanged("OpenButton");
                }
            }
        }

        private VelleVan.Consts.SiSItemInfoBase _exportButton;
                                                                                                                        public virtual VelleVan.Consts.SiSItemInfoBase ExportButton
        {
            get
            {
                return _exportButton;
            }
            set
            {
                if (_exportButton != value)
                {
                    _exportButton = value;
                    OnPropertyChanged("ExportButton");
                }
            }
        }

        private VelleVan.Consts.SiSItemInfoBase _deleteButton;
                                                                                                                        public virtual VelleVan.Consts.SiSItemInfoBase DeleteButton
        {
            get
            {
                return _deleteButton;
            }
            set
            {
                if (_deleteButton != value)
                {
                    _deleteButton = value;
                    OnPropertyChanged("DeleteButton");
                }
            }
        }

        /// <summary>
        /// ArchiveButton is the last property OnUpdate touches, so its notification and
        /// ArchiveButtonVM's update both come before base.OnUpdate.
        /// </summary>
        private VelleVan.Consts.SiSItemInfoBase _archiveButton;
                                                                                                                        public virtual VelleVan.Consts.SiSItemInfoBase ArchiveButton
        {
            get
            {
                return _archiveButton;
            }
            set
            {
                if (_archiveButton != value)
                {
                    _archiveButton = value;
                    OnPropertyChanged("ArchiveButton");
                }
            }
        }

        /// <summary>
        /// Applies one update in a fixed order: identity and description text first, then material
        /// and block data, editing state, mode and option lists, display flags, and finally the
        /// buttons. Each assignment may fire PropertyChanged at once, so a handler reacting to an
        /// early property sees later properties still holding the previous update's values.
        /// </summary>
        protected override void OnUpdate(SiSStackOrderInfo updateInfo)
        {
            // This skip rule applies to every string below: a null value, or one that
            // SiSStringTemplates.IsIgnore accepts, leaves the property unchanged and silent. For
            // example, an update with m_sStackOrderID null and a new m_sStackPath changes only
            // StackPath and raises one notification for it.
            if (updateInfo.m_sStackOrderID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackOrderID))
            {
                this.StackOrderID = updateInfo.m_sStackOrderID;
            }

            if (updateInfo.m_sStackPath != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sStackPath))
            {
                this.StackPath = updateInfo.m_sStackPath;
            }

            if (updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
            {
                this.Description = updateInfo.m_sDescription;
            }

            if (updateInfo.m_sDescriptionError != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescriptionError))
            {
                this.DescriptionError = updateInfo.m_sDescriptionError;
            }

            if (updateInfo.m_sDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDate))
            {
                this.Date = updateInfo.m_sDate;
            }

            // Status uses the enum's Ignore member as its skip value; any other member is passed
            // to Status.
            if (updateInfo.m_eStatus != SiEStackStatus.Ignore)
            {
                this.Status = updateInfo.m_eStatus;
            }

            if (updateInfo.m_sMaterialCompany != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialCompany))
            {
                this.MaterialCompany = updateInfo.m_sMaterialCompany;
            }

            // IDs have no skip value and are overwritten on every update, so an update that sends
            // 0 replaces an existing ID with 0.
            this.MaterialCompanyID = updateInfo.m_iMaterialCompanyID;

            if (updateInfo.m_sMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName))
            {
                this.MaterialName = updateInfo.m_sMaterialName;
            }

            this.MaterialID = updateInfo.m_iMaterialID;

            if (updateInfo.m_sMaterialType != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialType))
            {
                this.MaterialType = updateInfo.m_sMaterialType;
            }

            this.MaterialTypeID = updateInfo.m_iMaterialTypeID;

            if (updateInfo.m_sBlockName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBlockName))
            {
                this.BlockName = updateInfo.m_sBlockName;
            }

            // BlockID is overwritten even when BlockName is skipped, so an update carrying only a
            // new ID pairs it with the old name.
            this.BlockID = updateInfo.m_iBlockID;

            if (updateInfo.m_sBlockColor != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBlockColor))
            {
                this.BlockColor = updateInfo.m_sBlockColor;
            }

            if (updateInfo.m_sTechnican != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTechnican))
            {
                this.Technican = updateInfo.m_sTechnican;
            }

            if (updateInfo.m_sDeviceName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDeviceName))
            {
                this.DeviceName = updateInfo.m_sDeviceName;
            }

            if (updateInfo.m_sGUIDStackThumbnail != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUIDStackThumbnail))
            {
                this.GUIDStackThumbnail = updateInfo.m_sGUIDStackThumbnail;
            }

            // Block lengths and ShowBlockLength are copied unconditionally, so each update must
            // carry their current values to keep them.
            this.RequiredBlockLength = updateInfo.m_fRequiredBlockLength;
            this.ResidualBlockLength = updateInfo.m_fResidualBlockLength;
            this.ShowBlockLength = updateInfo.m_bShowBlockLength;

            if (updateInfo.m_sBlockLengthUnit != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBlockLengthUnit))
            {
                this.BlockLengthUnit = updateInfo.m_sBlockLengthUnit;
            }

            // Only a non-null value is cast and written; null leaves the edit-card state as it
            // was.
            if (updateInfo.m_isOnStackEditCard != null)
            {
                this.IsOnStackEditCard = (bool)updateInfo.m_isOnStackEditCard;
            }

            // Edit-card text is separate from Description, so an update can change one and skip
            // the other.
            if (updateInfo.m_sDescriptionEditCard != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescriptionEditCard))
            {
                this.DescriptionEditCard = updateInfo.m_sDescriptionEditCard;
            }

            this.UserInputValid = updateInfo.m_bUserInputValid;
            // DisplayType is not checked against any skip value and is written on every update,
            // unlike Status and StackMode.
            this.DisplayType = updateInfo.m_eDisplayType;

            if (updateInfo.m_sRemainingBlockName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRemainingBlockName))
            {
                this.RemainingBlockName = updateInfo.m_sRemainingBlockName;
            }

            // Error text for the remaining block name follows the string skip rule, so once set it
            // survives updates that send null.
            if (updateInfo.m_sRemainingBlockNameError != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRemainingBlockNameError))
            {
                this.RemainingBlockNameError = updateInfo.m_sRemainingBlockNameError;
            }

            if (updateInfo.m_tsShowRemainingBlockName != null)
            {
                this.ShowRemainingBlockName = (bool)updateInfo.m_tsShowRemainingBlockName;
            }

            if (updateInfo.m_eStackMode != SiEStackModeType.Ignore)
            {
                this.StackMode = updateInfo.m_eStackMode;
            }

            // The four list references are stored without copying, so the view model shares them
            // with the update object, and changes made through one are visible through the other.
            this.SJobPathList = updateInfo.m_sJobPathList;
            this.EMachineTypeList = updateInfo.m_eMachineTypeList;
            this.EPrintingModeList = updateInfo.m_ePrintingModeList;
            this.EPrinterPixelSizeList = updateInfo.m_ePrinterPixelSizeList;

            // Each selection flag is checked on its own, so one update can switch on machine-type
            // selection and leave the other two alone by sending null for them.
            if (updateInfo.m_bMachineTypeSelectionActive != null)
            {
                this.MachineTypeSelectionActive = (bool)updateInfo.m_bMachineTypeSelectionActive;
            }

            if (updateInfo.m_bPrintingModeSelectionActive != null)
            {
                this.PrintingModeSelectionActive = (bool)updateInfo.m_bPrintingModeSelectionActive;
            }

            if (updateInfo.m_bPrinterPixelSizeSelectionActive != null)
            {
                this.PrinterPixelSizeSelectionActive = (bool)updateInfo.m_bPrinterPixelSizeSelectionActive;
            }

            // Blow factors are copied every time with no skip value; their visibility is
            // controlled separately by the nullable ShowBlowFactor input below.
            this.BlowFactorX = updateInfo.m_fBlowFactorX;
            this.BlowFactorY = updateInfo.m_fBlowFactorY;
            this.BlowFactorZ = updateInfo.m_fBlowFactorZ;

            if (updateInfo.m_sBlowFactorBarcode != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBlowFactorBarcode))
            {
                this.BlowFactorBarcode = updateInfo.m_sBlowFactorBarcode;
            }

            if (updateInfo.m_tsShowBlowFactor != null)
            {
                this.ShowBlowFactor = (bool)updateInfo.m_tsShowBlowFactor;
            }

            // BatchNumber and ShowBatchNumber are independent: a new number is stored even while
            // ShowBatchNumber stays false.
            if (updateInfo.m_sBatchNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBatchNumber))
            {
                this.BatchNumber = updateInfo.m_sBatchNumber;
            }

            if (updateInfo.m_tsShowBatchNumber != null)
            {
                this.ShowBatchNumber = (bool)updateInfo.m_tsShowBatchNumber;
            }

            // When m_tsShowColor is null, a new color is stored but ShowColor keeps its earlier
            // state.
            if (updateInfo.m_sColorHEXRGB != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sColorHEXRGB))
            {
                this.ColorHEXRGB = updateInfo.m_sColorHEXRGB;
            }

            if (updateInfo.m_tsShowColor != null)
            {
                this.ShowColor = (bool)updateInfo.m_tsShowColor;
            }

            // Each button is set twice. The raw item goes to the property, then the same item is
            // passed to the matching child view model with true as the second argument, so both
            // hold the same instance after every update.
            this.OpenButton = updateInfo.m_openButton;
            this.OpenButtonVM.Update(updateInfo.m_openButton, true);
            this.ExportButton = updateInfo.m_exportButton;
            this.ExportButtonVM.Update(updateInfo.m_exportButton, true);
            this.DeleteButton = updateInfo.m_deleteButton;
            this.DeleteButtonVM.Update(updateInfo.m_deleteButton, true);
            this.ArchiveButton = updateInfo.m_archiveButton;
            this.ArchiveButtonVM.Update(updateInfo.m_archiveButton, true);

            // call base update, if base-base exists
            base.OnUpdate(updateInfo);
        }

                                                                                                                        // Generated view models
        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> OpenButtonVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
        /// <summary>
        /// The child view models are created when the object is built and have private setters, so
        /// the same child instances serve every update unless a subclass overrides these virtual
        /// properties.
        /// </summary>
        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> ExportButtonVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> DeleteButtonVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
        public virtual SiCGeneratedDataViewModelsBase<SiSItemInfoBase> ArchiveButtonVM { get; private set; } = new SiCGeneratedDataViewModelsBase<SiSItemInfoBase>();
    }
}
