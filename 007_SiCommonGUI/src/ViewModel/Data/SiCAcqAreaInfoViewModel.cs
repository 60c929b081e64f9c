/*
 * Mirrors one SiSAcqAreaInfo record as a bindable view model describing an area: its type,
 * thumbnail, selection mode, destination area, and a set of state flags. OnUpdate is the single
 * path by which record data enters. Enum and thumbnail fields overwrite the current values every
 * time, while each nullable boolean overwrites its property only when it carries a value. After
 * copying, OnUpdate hands the record to the base list class. Every setter compares before
 * assigning and raises PropertyChanged with the property's name only on a change, so unchanged
 * values stay silent.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCAcqAreaInfoViewModel : _SiCAcqAreaInfoViewModel {
        
        public SiCAcqAreaInfoViewModel() {
            this.Initialize();
        }
    }
    
    /// <summary>
    /// Derived classes may override any property or the Initialize hook, since all of them are
    /// virtual.
    /// </summary>
    public abstract class _SiCAcqAreaInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSAcqAreaInfo> {
        
        private VelleVan.Consts.ECAIAreaType _areaType;
        
        /// <summary>
        /// The setter compares with the type's own != operator, so whether a new thumbnail counts
        /// as a change depends on how SiSThumbnailInfo defines equality.
        /// </summary>
        private VelleVan.Consts.SiSThumbnailInfo _thumbnail;
        
        private bool _isObligatory;
        
        private VelleVan.Consts.SiEAreaSelectionType _selectionType;
        
        private VelleVan.Consts.ECAIAreaType _destinationAreaType;
        
        private bool _isThumbnailBarActive;
        
        private bool _isLocked;
        
        private bool _isImmutable;
        
        private bool _hasUnmergedClusters;
        
        private bool _isDragableCopyMove;
        
        private bool _isDragableDelete;
        
        public virtual VelleVan.Consts.ECAIAreaType AreaType {
            get {
                return this._areaType;
            }
            set {
                if ((this._areaType != value)) {
                    this._areaType = value;
                    this.OnPropertyChanged("AreaType");
                }
            }
        }
        
        public virtual VelleVan.Consts.SiSThumbnailInfo Thumbnail {
            get {
                return this._thumbnail;
            }
            set {
                if ((this._thumbnail != value)) {
                    this._thumbnail = value;
                    this.OnPropertyChanged("Thumbnail");
                }
            }
        }
        
        public virtual bool IsObligatory {
            get {
                return this._isObligatory;
            }
            set {
                if ((this._isObligatory != value)) {
                    this._isObligatory = value;
                    this.OnPropertyChanged("IsObligatory");
                }
            }
        }
        
        public virtual VelleVan.Consts.SiEAreaSelectionType SelectionType {
            get {
                return this._selectionType;
            }
            set {
                if ((this._selectionType != value)) {
                    this._selectionType = value;
                    this.OnPropertyChanged("SelectionType");
                }
            }
        }
        
        public virtual VelleVan.Consts.ECAIAreaType DestinationAreaType {
            get {
                return this._destinationAreaType;
            }
            set {
                if ((this._destinationAreaType != value)) {
                    this._destinationAreaType = value;
                    this.OnPropertyChanged("DestinationAreaType");
                }
            }
        }
        
        public virtual bool IsThumbnailBarActive {
            get {
                return this._isThumbnailBarActive;
            }
            set {
                if ((this._isThumbnailBarActive != value)) {
                    this._isThumbnailBarActive = value;
                    this.OnPropertyChanged("IsThumbnailBarActive");
                }
            }
        }
        
        public virtual bool IsLocked {
            get {
                return this._isLocked;
            }
            set {
                if ((this._isLocked != value)) {
                    this._isLocked = value;
                    this.OnPropertyChanged("IsLocked");
                }
            }
        }
        
        public virtual bool IsImmutable {
            get {
                return this._isImmutable;
            }
            set {
                if ((this._isImmutable != value)) {
                    this._isImmutable = value;
                    this.OnPropertyChanged("IsImmutable");
                }
            }
        }
        
        public virtual bool HasUnmergedClusters {
            get {
                return this._hasUnmergedClusters;
            }
            set {
                if ((this._hasUnmergedClusters != value)) {
                    this._hasUnmergedClusters = value;
                    this.OnPropertyChanged("HasUnmergedClusters");
                }
            }
        }
        
        public virtual bool IsDragableCopyMove {
            get {
                return this._isDragableCopyMove;
            }
            set {
                if ((this._isDragableCopyMove != value)) {
                    this._isDragableCopyMove = value;
                    this.OnPropertyChanged("IsDragableCopyMove");
                }
            }
        }
        
        public virtual bool IsDragableDelete {
            get {
                return this._isDragableDelete;
            }
            set {
                if ((this._isDragableDelete != value)) {
                    this._isDragableDelete = value;
                    this.OnPropertyChanged("IsDragableDelete");
                }
            }
        }
        
        /// <summary>
        /// Empty hook called from the concrete class's constructor and meant for overriding; base
        /// constructors have already run by then.
        /// </summary>
        protected virtual void Initialize() {
        }
        
        /// <summary>
        /// Non-nullable fields are always applied, so every record must carry valid area, selection
        /// and destination values, or it will overwrite good ones.
        /// </summary>
        protected override void OnUpdate(VelleVan.Consts.SiSAcqAreaInfo updateInfo) {
            this.AreaType = updateInfo.m_eAreaType;
            // No null or ignore check here, unlike the nullable flags: the record's thumbnail
            // always replaces the current one.
            this.Thumbnail = updateInfo.m_thumbnail;
            // Nullable flags use null to mean "no change": a record with only m_isLocked = true
            // sets IsLocked and leaves IsObligatory and the other flags as they were.
            if (updateInfo.m_isObligatory.HasValue) {
                this.IsObligatory = updateInfo.m_isObligatory.Value;
            }
            this.SelectionType = updateInfo.m_eSelectionType;
            // The destination area type is a separate field from AreaType and is copied
            // unconditionally, just like AreaType.
            this.DestinationAreaType = updateInfo.m_eDestinationAreaType;
            if (updateInfo.m_isThumbnailBarActive.HasValue) {
                this.IsThumbnailBarActive = updateInfo.m_isThumbnailBarActive.Value;
            }
            if (updateInfo.m_isLocked.HasValue) {
                this.IsLocked = updateInfo.m_isLocked.Value;
            }
            if (updateInfo.m_isImmutable.HasValue) {
                this.IsImmutable = updateInfo.m_isImmutable.Value;
            }
            if (updateInfo.m_hasUnmergedClusters.HasValue) {
                this.HasUnmergedClusters = updateInfo.m_hasUnmergedClusters.Value;
            }
            if (updateInfo.m_isDragableCopyMove.HasValue) {
                this.IsDragableCopyMove = updateInfo.m_isDragableCopyMove.Value;
            }
            if (updateInfo.m_isDragableDelete.HasValue) {
                this.IsDragableDelete = updateInfo.m_isDragableDelete.Value;
            }
            // The base call comes last, so by the time it runs every property already reflects
            // this record.
            base.OnUpdate(updateInfo);
        }
    }
}
