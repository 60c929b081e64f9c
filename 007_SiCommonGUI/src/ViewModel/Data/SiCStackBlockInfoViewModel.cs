/*
 * Turns a SiSStackBlockInfo update into bindable state for one stacked block. The abstract base's
 * OnUpdate copies scalar fields, nullable flags and the five raw lists into change-notifying
 * properties. It skips null or ignored strings and empty flags, so a partial update keeps earlier
 * values. The concrete class overrides OnUpdate to run that copy first and then rebuild, from each
 * list, per-item view models in an ID-keyed dictionary and an observable collection, or in a
 * collection alone. The Get*StructList methods go the other way, projecting each collection item
 * back to its OriginalValue.
 */
using VelleVan.Consts;
using FenraNo.Collection;
using System.Collections.Generic;
using System.Linq;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Builds per-item view models on top of the raw lists kept by the base class. Manufacturers,
    /// materials and blocks each get an ID-keyed dictionary plus a collection filled from its
    /// values. Material processing entries and shade colors get only a collection.
    /// </summary>
    public class SiCStackBlockInfoViewModel : _SiCStackBlockInfoViewModel
    {
        #region Fields
        /// <summary>
        /// Keyed by each manufacturer's m_uiID and created lazily by UpdateManufacturerDict, so it
        /// is null until the first OnUpdate.
        /// </summary>
        private Dictionary<uint, SiCBlockCompanyInfoViewModel> _manufacturerDict;
        /// <summary>
        /// Keyed by the signed nID of each block; like the other dictionaries it stays null until
        /// the first OnUpdate.
        /// </summary>
        private Dictionary<int, SiCBlockInfoViewModel> _blockDict;
        /// <summary>
        /// Keyed by m_uiMaterialID.
        /// </summary>
        private Dictionary<uint, SiCMaterialViewModel> _materialDict;
        /// <summary>
        /// Field initializers run before the constructor body, so these collections exist from the
        /// start. The Update methods clear and refill these same instances instead of replacing
        /// them.
        /// </summary>
        private SiCObservableCollection<SiCBlockCompanyInfoViewModel> _manufacturerCollection = new SiCObservableCollection<SiCBlockCompanyInfoViewModel>();
        private SiCObservableCollection<SiCBlockInfoViewModel> _blockCollection = new SiCObservableCollection<SiCBlockInfoViewModel>();
        private SiCObservableCollection<SiCMaterialViewModel> _materialCollection = new SiCObservableCollection<SiCMaterialViewModel>();
        private SiCObservableCollection<SiCMaterialProcessingViewModel> _materialProcessingCollection = new SiCObservableCollection<SiCMaterialProcessingViewModel>();
        private SiCObservableCollection<SiCBlockShadeColorInfoViewModel> _blockColorCollection = new SiCObservableCollection<SiCBlockShadeColorInfoViewModel>();
        #endregion

        #region Construction
        public SiCStackBlockInfoViewModel()
            : base()
        {
            // Runs the virtual Initialize hook declared in the base class, whose own body is
            // empty.
            this.Initialize();
        }
        #endregion

        #region Properties
        public SiCObservableCollection<SiCBlockCompanyInfoViewModel> ManufacturerCollection
        {
            get
            {
                return _manufacturerCollection;
            }
            // Unlike the base-class properties, these setters have no equality check and raise
            // PropertyChanged on every assignment, even when the same instance is assigned again.
            set
            {
                _manufacturerCollection = value;
                OnPropertyChanged("ManufacturerCollection");
            }
        }

        /// <summary>
        /// The setter is public, but UpdateManufacturerDict reuses whatever instance is stored here
        /// and clears it, so a dictionary assigned from outside is emptied on the next update.
        /// </summary>
        public Dictionary<uint, SiCBlockCompanyInfoViewModel> ManufacturerDict
        {
            get
            {
                return _manufacturerDict;
            }
            set
            {
                _manufacturerDict = value;
                OnPropertyChanged("ManufacturerDict");
            }
        }

        public SiCObservableCollection<SiCBlockInfoViewModel> BlockCollection
        {
            get
            {
                return _blockCollection;
            }
            set
            {
                _blockCollection = value;
                OnPropertyChanged("BlockCollection");
            }
        }

        /// <summary>
        /// Same rule as ManufacturerDict: an assigned dictionary is reused and cleared by the next
        /// UpdateBlockDict.
        /// </summary>
        public Dictionary<int, SiCBlockInfoViewModel> BlockDict
        {
            get
            {
                return _blockDict;
            }
            set
            {
                _blockDict = value;
                OnPropertyChanged("BlockDict");
            }
        }

        public SiCObservableCollection<SiCMaterialViewModel> MaterialCollection
        {
            get
            {
                return _materialCollection;
            }
            set
            {
                _materialCollection = value;
                OnPropertyChanged("MaterialCollection");
            }
        }

        /// <summary>
        /// Same reuse-and-clear rule, applied by UpdateMaterialDict.
        /// </summary>
        public Dictionary<uint, SiCMaterialViewModel> MaterialDict
        {
            get
            {
                return _materialDict;
            }
            set
            {
                _materialDict = value;
                OnPropertyChanged("MaterialDict");
            }
        }

        /// <summary>
        /// No dictionary backs this collection; UpdateMaterialProcessingCollection fills it
        /// directly from the list.
        /// </summary>
        public SiCObservableCollection<SiCMaterialProcessingViewModel> MaterialProcessingCollection
        {
            get
            {
                return _materialProcessingCollection;
            }
            set
            {
                _materialProcessingCollection = value;
                OnPropertyChanged("MaterialProcessingCollection");
            }
        }

        public SiCObservableCollection<SiCBlockShadeColorInfoViewModel> BlockColorCollection
        {
            get
            {
                return _blockColorCollection;
            }
            set
            {
                _blockColorCollection = value;
                OnPropertyChanged("BlockColorCollection");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds ManufacturerDict and ManufacturerCollection from scratch on each call, so
        /// nothing from the previous update survives. The foreach casts each element to
        /// SiSBlockCompanyInfo, so an element of another type throws InvalidCastException, and a
        /// null list throws when enumerated.
        /// </summary>
        private void UpdateManufacturerDict(System.Collections.IList blockCompanyInfoList)
        {
            if (ManufacturerDict == null)
            {
                ManufacturerDict = new Dictionary<uint, SiCBlockCompanyInfoViewModel>();
            }
            // Cleared even when just created, so stale entries from an earlier update or an
            // outside assignment never carry over.
            ManufacturerDict.Clear();
            foreach (SiSBlockCompanyInfo item in blockCompanyInfoList)
            {
                // Only EMA_Create items are stored. Items with any other action fall through
                // without effect and are absent from both the rebuilt dictionary and the
                // collection.
                switch (item.eMsgAction)
                {
                    case SiEMessageAction.EMA_Create:
                        SiCBlockCompanyInfoViewModel blockCompany = new SiCBlockCompanyInfoViewModel();
                        // The view model is filled from the struct before it is stored, so the
                        // dictionary never holds an unfilled entry.
                        blockCompany.Update(item, true);
                        // Dictionary.Add throws ArgumentException if two Create items share an
                        // m_uiID. That stops the rebuild with the dictionary partly filled and the
                        // collection still holding the previous update's items, because the
                        // collection is only cleared after the loop.
                        ManufacturerDict.Add(item.m_uiID, blockCompany);
                        break;
                    case SiEMessageAction.EMA_Update:
                        break;
                    case SiEMessageAction.EMA_Query:
                        break;
                    case SiEMessageAction.EMA_Remove:
                        break;

                }
            }

            // The collection is refilled from the dictionary's values, so it follows the
            // dictionary's enumeration order and holds only the kept Create items.
            ManufacturerCollection.Clear();
            ManufacturerCollection.AddRange(ManufacturerDict.Values);
            // The dictionary instance did not change, so its setter never fired; these explicit
            // notifications make bindings re-read both properties after the refill.
            OnPropertyChanged("ManufacturerDict");
            OnPropertyChanged("ManufacturerCollection");
        }

        /// <summary>
        /// Same rebuild as UpdateManufacturerDict, keyed by m_uiMaterialID. Only EMA_Create
        /// materials are kept, and a repeated material ID throws from Dictionary.Add before the
        /// collection is touched.
        /// </summary>
        private void UpdateMaterialDict(System.Collections.IList materialInfoList)
        {
            if (MaterialDict == null)
            {
                MaterialDict = new Dictionary<uint, SiCMaterialViewModel>();
            }
            MaterialDict.Clear();
            // Each element must be a SiSMaterial for the implicit cast in the foreach.
            foreach (SiSMaterial item in materialInfoList)
            {
                switch (item.eMsgAction)
                {
                    case SiEMessageAction.EMA_Create:
                        SiCMaterialViewModel material = new SiCMaterialViewModel();
                        material.Update(item, true);
                        MaterialDict.Add(item.m_uiMaterialID, material);
                        break;
                    case SiEMessageAction.EMA_Update:
                        break;
                    case SiEMessageAction.EMA_Query:
                        break;
                    case SiEMessageAction.EMA_Remove:
                        break;

                }
            }
            // Both notifications are raised only after the collection is refilled, so any handler
            // sees the finished state.
            MaterialCollection.Clear();
            MaterialCollection.AddRange(MaterialDict.Values);
            OnPropertyChanged("MaterialCollection");
            OnPropertyChanged("MaterialDict");
        }

        /// <summary>
        /// Same rebuild for blocks, keyed by nID. Example: Create items with nID 5 and 7 plus one
        /// Remove item give BlockDict keys 5 and 7 and a BlockCollection of two view models.
        /// </summary>
        private void UpdateBlockDict(System.Collections.IList blockInfoList)
        {
            if (BlockDict == null)
            {
                BlockDict = new Dictionary<int, SiCBlockInfoViewModel>();
            }
            BlockDict.Clear();
            foreach (SiSBlockInfo item in blockInfoList)
            {
                switch (item.eMsgAction)
                {
                    case SiEMessageAction.EMA_Create:
                        SiCBlockInfoViewModel block = new SiCBlockInfoViewModel();
                        block.Update(item, true);
                        // A repeated nID among Create items throws ArgumentException here and
                        // leaves BlockCollection unchanged.
                        BlockDict.Add(item.nID, block);
                        break;
                    case SiEMessageAction.EMA_Update:
                        break;
                    case SiEMessageAction.EMA_Query:
                        break;
                    case SiEMessageAction.EMA_Remove:
                        break;

                }
            }
            BlockCollection.Clear();
            BlockCollection.AddRange(BlockDict.Values);
            OnPropertyChanged("BlockDict");
            OnPropertyChanged("BlockCollection");
        }

        /// <summary>
        /// Material processing has no dictionary and no action check: every element becomes a view
        /// model, in input order, duplicates included.
        /// </summary>
        private void UpdateMaterialProcessingCollection(System.Collections.IList materialProcessingInfos)
        {
            // Cleared first, so each update replaces rather than appends; an empty list leaves the
            // collection empty.
            MaterialProcessingCollection.Clear();
            foreach (SiSMaterialProcessing item in materialProcessingInfos)
            {
                SiCMaterialProcessingViewModel materialProcessing = new SiCMaterialProcessingViewModel();
                materialProcessing.Update(item, true);
                MaterialProcessingCollection.Add(materialProcessing);
            }
            OnPropertyChanged("MaterialProcessingCollection");
        }

        /// <summary>
        /// Works like UpdateMaterialProcessingCollection for shade colors: each element is wrapped
        /// without filtering, in input order.
        /// </summary>
        private void UpdateBlockColorCollection(System.Collections.IList blockColorInfos)
        {
            BlockColorCollection.Clear();
            foreach (SiSBlockShadeColorInfo item in blockColorInfos)
            {
                SiCBlockShadeColorInfoViewModel blockColor = new SiCBlockShadeColorInfoViewModel();
                blockColor.Update(item, true);
                BlockColorCollection.Add(blockColor);
            }
            OnPropertyChanged("BlockColorCollection");
        }

        /// <summary>
        /// Order matters: base.OnUpdate first assigns the raw list properties and scalar fields and
        /// calls further up the hierarchy, and only then are the per-item view models rebuilt. A
        /// null list in data is accepted by the base step but throws in the matching Update method
        /// below.
        /// </summary>
        protected override void OnUpdate(SiSStackBlockInfo data)
        {
            base.OnUpdate(data);
            // Each rebuild reads its list straight from data, not from the base-class list
            // properties, and the five rebuilds do not depend on each other.
            UpdateManufacturerDict(data.m_ManufacturerList);
            UpdateMaterialDict(data.m_MaterialList);
            UpdateBlockDict(data.m_BlockList);
            UpdateMaterialProcessingCollection(data.m_MaterialProcessingList);
            UpdateBlockColorCollection(data.m_BlockColorList);
        }

        /// <summary>
        /// Maps each manufacturer view model back to its OriginalValue in collection order. ToList
        /// makes a new list on each call, so adding to or removing from it leaves the collection
        /// unchanged.
        /// </summary>
        public List<SiSBlockCompanyInfo> GetManufacturerStructList()
        {
            return ManufacturerCollection.Select(x => x.OriginalValue).ToList();
        }

        /// <summary>
        /// Same projection for materials; before any update the collection is empty, so the result
        /// is an empty list.
        /// </summary>
        public List<SiSMaterial> GetMaterialStructList()
        {
            return MaterialCollection.Select(x => x.OriginalValue).ToList();
        }

        public List<SiSBlockInfo> GetBlockStructList()
        {
            // After an update this holds only the blocks that arrived as EMA_Create.
            return BlockCollection.Select(x => x.OriginalValue).ToList();
        }

        public List<SiSMaterialProcessing> GetMaterialProcessingStructList()
        {
            // Unlike the three filtered collections, this returns one entry per element of the
            // last material processing list.
            return MaterialProcessingCollection.Select(x => x.OriginalValue).ToList();
        }

        public List<SiSBlockShadeColorInfo> GetBlockColorStructList()
        {
            return BlockColorCollection.Select(x => x.OriginalValue).ToList();
        }
        #endregion
    }

    /// <summary>
    /// Holds the raw data of one SiSStackBlockInfo as change-notifying properties. Each setter
    /// raises PropertyChanged only when the new value differs. For strings that means different
    /// text; for lists it means a different instance.
    /// </summary>
    public abstract class _SiCStackBlockInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSStackBlockInfo>
    {
        #region Fields
        /// <summary>
        /// Raw lists are stored by reference as received in the update; the derived class builds
        /// its view models from the update's lists separately.
        /// </summary>
        private List<SiSBlockCompanyInfo> _manufacturerList;
        private List<SiSMaterial> _materialList;
        private List<SiSBlockInfo> _blockList;
        private List<SiSMaterialProcessing> _materialProcessingList;
        private List<SiSBlockShadeColorInfo> _blockColorList;
        /// <summary>
        /// String fields keep their last value whenever an update carries null or a value that
        /// IsIgnore accepts.
        /// </summary>
        private string _blockColor;
        private EBlockColorDataMode _blockColorDataMode;
        private string _blockID;
        private string _batchNumber;
        private string _qRCodeID;
        /// <summary>
        /// Blow factors have no presence check and are overwritten on every update.
        /// </summary>
        private float _blowFactorX;
        private float _blowFactorY;
        private float _blowFactorZ;
        private string _blowFactorBarcode;
        /// <summary>
        /// These bools are fed from nullable m_ts* values and keep their last value when the
        /// update's nullable is empty.
        /// </summary>
        private bool _newElement;
        private bool _editElement;
        private string _iD;
        private string _stackPath;
        private string _previewGUID;
        private string _errorBlockID;
        private string _errorBatchNumber;
        private string _errorBlowFactor;
        private string _materialClassColorHEXRGB;
        private string _date;
        private bool _blockIDActive;
        private bool _batchNumberActive;
        private bool _blowFactorActive;
        private bool _userInputComplete;
        private bool _isCurrentBlock;
        private bool _isEditable;
        private bool _showFitting;
        /// <summary>
        /// Fitting and RequiredHeight are overwritten on every update, like the blow factors.
        /// </summary>
        private EBlockAttributeFlags _fitting;
        private float _requiredHeight;
        private string _blockHeightUnit;
        private bool _startScanQRCode;
        #endregion

        /// <summary>
        /// Hook that derived constructors call after base construction; it is empty here, so
        /// overriding it is optional.
        /// </summary>
        virtual protected void Initialize()
        {
        }

        /// <summary>
        /// Applies an update as a partial patch. Strings change only when non-null and not matched
        /// by SiSStringTemplates.IsIgnore, and bool flags change only when their nullable has a
        /// value. Lists, enums, floats and StartScanQRCode are always overwritten, even by null
        /// lists or zero values.
        /// </summary>
        protected override void OnUpdate(SiSStackBlockInfo updateInfo)
        {
            // Lists are assigned even when null, so a null list in the update replaces the
            // previous one and raises a notification.
            ManufacturerList = updateInfo.m_ManufacturerList;
            MaterialList = updateInfo.m_MaterialList;
            BlockList = updateInfo.m_BlockList;
            MaterialProcessingList = updateInfo.m_MaterialProcessingList;
            BlockColorList = updateInfo.m_BlockColorList;
            // Example: a null m_sBlockColor keeps the current BlockColor, and so does a value for
            // which IsIgnore returns true. Any other string is assigned.
            if (updateInfo.m_sBlockColor != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlockColor)) BlockColor = updateInfo.m_sBlockColor;
            BlockColorDataMode = updateInfo.m_eBlockColorDataMode;
            if (updateInfo.m_sBlockID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlockID)) BlockID = updateInfo.m_sBlockID;
            if (updateInfo.m_sBatchNumber != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBatchNumber)) BatchNumber = updateInfo.m_sBatchNumber;
            if (updateInfo.m_sQRCodeID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sQRCodeID)) QRCodeID = updateInfo.m_sQRCodeID;
            BlowFactorX = updateInfo.m_fBlowFactorX;
            BlowFactorY = updateInfo.m_fBlowFactorY;
            BlowFactorZ = updateInfo.m_fBlowFactorZ;
            if (updateInfo.m_sBlowFactorBarcode != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlowFactorBarcode)) BlowFactorBarcode = updateInfo.m_sBlowFactorBarcode;
            // A null m_tsNewElement leaves NewElement unchanged; only a present true or false is
            // applied.
            if (updateInfo.m_tsNewElement.HasValue) NewElement = updateInfo.m_tsNewElement.Value;
            if (updateInfo.m_tsEditElement.HasValue) EditElement = updateInfo.m_tsEditElement.Value;
            if (updateInfo.m_sID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sID)) ID = updateInfo.m_sID;
            if (updateInfo.m_sStackPath != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sStackPath)) StackPath = updateInfo.m_sStackPath;
            if (updateInfo.m_sPreviewGUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sPreviewGUID)) PreviewGUID = updateInfo.m_sPreviewGUID;
            if (updateInfo.m_sErrorBlockID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sErrorBlockID)) ErrorBlockID = updateInfo.m_sErrorBlockID;
            if (updateInfo.m_sErrorBatchNumber != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sErrorBatchNumber)) ErrorBatchNumber = updateInfo.m_sErrorBatchNumber;
            if (updateInfo.m_sErrorBlowFactor != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sErrorBlowFactor)) ErrorBlowFactor = updateInfo.m_sErrorBlowFactor;
            if (updateInfo.m_sMaterialClassColorHEXRGB != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialClassColorHEXRGB)) MaterialClassColorHEXRGB = updateInfo.m_sMaterialClassColorHEXRGB;
            if (updateInfo.m_sDate != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDate)) Date = updateInfo.m_sDate;
            if (updateInfo.m_tsBlockIDActive.HasValue) BlockIDActive = updateInfo.m_tsBlockIDActive.Value;
            if (updateInfo.m_tsBatchNumberActive.HasValue) BatchNumberActive = updateInfo.m_tsBatchNumberActive.Value;
            if (updateInfo.m_tsBlowFactorActive.HasValue) BlowFactorActive = updateInfo.m_tsBlowFactorActive.Value;
            if (updateInfo.m_tsUserInputComplete.HasValue) UserInputComplete = updateInfo.m_tsUserInputComplete.Value;
            if (updateInfo.m_tsIsCurrentBlock.HasValue) IsCurrentBlock = updateInfo.m_tsIsCurrentBlock.Value;
            if (updateInfo.m_tsIsEditable.HasValue) IsEditable = updateInfo.m_tsIsEditable.Value;
            if (updateInfo.m_tsShowFitting.HasValue) ShowFitting = updateInfo.m_tsShowFitting.Value;
            // No presence check here: every update writes Fitting and RequiredHeight.
            Fitting = updateInfo.m_eFitting;
            RequiredHeight = updateInfo.m_fRequiredHeight;
            if (updateInfo.m_sBlockHeightUnit != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlockHeightUnit)) BlockHeightUnit = updateInfo.m_sBlockHeightUnit;
            // A plain bool in the update, so it is rewritten each time and returns to false
            // whenever an update carries false.
            StartScanQRCode = updateInfo.m_bStartScanQRCode;

            // Called after all assignments, so the base-class update runs with these properties
            // already set.
            base.OnUpdate(updateInfo);
        }

        public virtual List<SiSBlockCompanyInfo> ManufacturerList
        {
            get
            {
                return this._manufacturerList;
            }

            set
            {
                // Reference comparison: assigning the same list instance again raises nothing,
                // even if its contents changed in between.
                if (this._manufacturerList != value)
                {
                    this._manufacturerList = value;
                    OnPropertyChanged("ManufacturerList");
                }
            }
        }

        public virtual List<SiSMaterial> MaterialList
        {
            get
            {
                return this._materialList;
            }

            set
            {
                if (this._materialList != value)
                {
                    this._materialList = value;
                    OnPropertyChanged("MaterialList");
                }
            }
        }

        public virtual List<SiSBlockInfo> BlockList
        {
            get
            {
                return this._blockList;
            }

            set
            {
                if (this._blockList != value)
                {
                    this._blockList = value;
                    OnPropertyChanged("BlockList");
                }
            }
        }

        public virtual List<SiSMaterialProcessing> MaterialProcessingList
        {
            get
            {
                return this._materialProcessingList;
            }

            set
            {
                if (this._materialProcessingList != value)
                {
                    this._materialProcessingList = value;
                    OnPropertyChanged("MaterialProcessingList");
                }
            }
        }

        public virtual List<SiSBlockShadeColorInfo> BlockColorList
        {
            get
            {
                return this._blockColorList;
            }

            set
            {
                if (this._blockColorList != value)
                {
                    this._blockColorList = value;
                    OnPropertyChanged("BlockColorList");
                }
            }
        }

        public virtual string BlockColor
        {
            get
            {
                return this._blockColor;
            }

            set
            {
                // String inequality compares text, so an update that repeats the same color text
                // raises no notification.
                if (this._blockColor != value)
                {
                    this._blockColor = value;
                    OnPropertyChanged("BlockColor");
                }
            }
        }

        public virtual EBlockColorDataMode BlockColorDataMode
        {
            get
            {
                return this._blockColorDataMode;
            }

            set
            {
                if (this._blockColorDataMode != value)
                {
                    this._blockColorDataMode = value;
                    OnPropertyChanged("BlockColorDataMode");
                }
            }
        }

        public virtual string BlockID
        {
            get
            {
                return this._blockID;
            }

            set
            {
                if (this._blockID != value)
                {
                    this._blockID = value;
                    OnPropertyChanged("BlockID");
                }
            }
        }

        public virtual string BatchNumber
        {
            get
            {
                return this._batchNumber;
            }

            set
            {
                if (this._batchNumber != value)
                {
                    this._batchNumber = value;
                    OnPropertyChanged("BatchNumber");
                }
            }
        }

        public virtual string QRCodeID
        {
            get
            {
                return this._qRCodeID;
            }

            set
            {
                if (this._qRCodeID != value)
                {
                    this._qRCodeID = value;
                    OnPropertyChanged("QRCodeID");
                }
            }
        }

        public virtual float BlowFactorX
        {
            get
            {
                return this._blowFactorX;
            }

            set
            {
                // Float comparison: an equal value raises nothing. NaN never equals itself, so
                // assigning NaN raises a notification every time.
                if (this._blowFactorX != value)
                {
                    this._blowFactorX = value;
                    OnPropertyChanged("BlowFactorX");
                }
            }
        }

        public virtual float BlowFactorY
        {
            get
            {
                return this._blowFactorY;
            }

            set
            {
                if (this._blowFactorY != value)
                {
                    this._blowFactorY = value;
                    OnPropertyChanged("BlowFactorY");
                }
            }
        }

        public virtual float BlowFactorZ
        {
            get
            {
                return this._blowFactorZ;
            }

            set
            {
                if (this._blowFactorZ != value)
                {
                    this._blowFactorZ = value;
                    OnPropertyChanged("BlowFactorZ");
                }
            }
        }

        public virtual string BlowFactorBarcode
        {
            get
            {
                return this._blowFactorBarcode;
            }

            set
            {
                if (this._blowFactorBarcode != value)
                {
                    this._blowFactorBarcode = value;
                    OnPropertyChanged("BlowFactorBarcode");
                }
            }
        }

        public virtual bool NewElement
        {
            get
            {
                return this._newElement;
            }

            set
            {
                if (this._newElement != value)
                {
                    this._newElement = value;
                    OnPropertyChanged("NewElement");
                }
            }
        }

        public virtual bool EditElement
        {
            get
            {
                return this._editElement;
            }

            set
            {
                if (this._editElement != value)
                {
                    this._editElement = value;
                    OnPropertyChanged("EditElement");
                }
            }
        }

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
                    OnPropertyChanged("ID");
                }
            }
        }

        public virtual string StackPath
        {
            get
            {
                return this._stackPath;
            }

            set
            {
                if (this._stackPath != value)
                {
                    this._stackPath = value;
                    OnPropertyChanged("StackPath");
                }
            }
        }

        public virtual string PreviewGUID
        {
            get
            {
                return this._previewGUID;
            }

            set
            {
                if (this._previewGUID != value)
                {
                    this._previewGUID = value;
                    OnPropertyChanged("PreviewGUID");
                }
            }
        }

        public virtual string ErrorBlockID
        {
            get
            {
                return this._errorBlockID;
            }

            set
            {
                if (this._errorBlockID != value)
                {
                    this._errorBlockID = value;
                    OnPropertyChanged("ErrorBlockID");
                }
            }
        }

        public virtual string ErrorBatchNumber
        {
            get
            {
                return this._errorBatchNumber;
            }

            set
            {
                if (this._errorBatchNumber != value)
                {
                    this._errorBatchNumber = value;
                    OnPropertyChanged("ErrorBatchNumber");
                }
            }
        }

        public virtual string ErrorBlowFactor
        {
            get
            {
                return this._errorBlowFactor;
            }

            set
            {
                if (this._errorBlowFactor != value)
                {
                    this._errorBlowFactor = value;
                    OnPropertyChanged("ErrorBlowFactor");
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
                    OnPropertyChanged("MaterialClassColorHEXRGB");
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
                    OnPropertyChanged("Date");
                }
            }
        }

        public virtual bool BlockIDActive
        {
            get
            {
                return this._blockIDActive;
            }

            set
            {
                if (this._blockIDActive != value)
                {
                    this._blockIDActive = value;
                    OnPropertyChanged("BlockIDActive");
                }
            }
        }

        public virtual bool BatchNumberActive
        {
            get
            {
                return this._batchNumberActive;
            }

            set
            {
                if (this._batchNumberActive != value)
                {
                    this._batchNumberActive = value;
                    OnPropertyChanged("BatchNumberActive");
                }
            }
        }

        public virtual bool BlowFactorActive
        {
            get
            {
                return this._blowFactorActive;
            }

            set
            {
                if (this._blowFactorActive != value)
                {
                    this._blowFactorActive = value;
                    OnPropertyChanged("BlowFactorActive");
                }
            }
        }

        public virtual bool UserInputComplete
        {
            get
            {
                return this._userInputComplete;
            }

            set
            {
                if (this._userInputComplete != value)
                {
                    this._userInputComplete = value;
                    OnPropertyChanged("UserInputComplete");
                }
            }
        }

        public virtual bool IsCurrentBlock
        {
            get
            {
                return this._isCurrentBlock;
            }

            set
            {
                if (this._isCurrentBlock != value)
                {
                    this._isCurrentBlock = value;
                    OnPropertyChanged("IsCurrentBlock");
                }
            }
        }

        public virtual bool IsEditable
        {
            get
            {
                return this._isEditable;
            }

            set
            {
                if (this._isEditable != value)
                {
                    this._isEditable = value;
                    OnPropertyChanged("IsEditable");
                }
            }
        }

        public virtual bool ShowFitting
        {
            get
            {
                return this._showFitting;
            }

            set
            {
                if (this._showFitting != value)
                {
                    this._showFitting = value;
                    OnPropertyChanged("ShowFitting");
                }
            }
        }

        public virtual EBlockAttributeFlags Fitting
        {
            get
            {
                return this._fitting;
            }

            set
            {
                // Any difference in the enum value, such as one more flag bit set, counts as a
                // change and raises a notification.
                if (this._fitting != value)
                {
                    this._fitting = value;
                    OnPropertyChanged("Fitting");
                }
            }
        }

        public virtual float RequiredHeight
        {
            get
            {
                return this._requiredHeight;
            }

            set
            {
                // Same float rule as the blow factors: an unchanged height raises nothing, while
                // NaN always raises.
                if (this._requiredHeight != value)
                {
                    this._requiredHeight = value;
                    OnPropertyChanged("RequiredHeight");
                }
            }
        }

        public virtual string BlockHeightUnit
        {
            get
            {
                return this._blockHeightUnit;
            }

            set
            {
                if (this._blockHeightUnit != value)
                {
                    this._blockHeightUnit = value;
                    OnPropertyChanged("BlockHeightUnit");
                }
            }
        }

        public virtual bool StartScanQRCode
        {
            get
            {
                return this._startScanQRCode;
            }

            set
            {
                // OnUpdate writes this on every update, so a notification fires whenever
                // consecutive updates carry different values.
                if (this._startScanQRCode != value)
                {
                    this._startScanQRCode = value;
                    OnPropertyChanged("StartScanQRCode");
                }
            }
        }
    }
}
