/*
 * Mirrors one SiSBlockColorInfo record as a bindable colour entry with an ID, a group ID and a
 * name. OnUpdate always copies both IDs. It copies the name only when the record supplies a usable
 * string, then calls the base OnUpdate. Setters notify only when the value changes.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCBlockColorInfoViewModel : _SiCBlockColorInfoViewModel {
        
        public SiCBlockColorInfoViewModel() {
            this.Initialize();
        }
    }
    
    public abstract class _SiCBlockColorInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSBlockColorInfo> {
        
        /// <summary>
        /// Identifies the colour itself and is kept separate from the group ID.
        /// </summary>
        private uint _blockColorID;
        
        private uint _blockColorGroupID;
        
        private string _blockColorName;
        
        public virtual uint BlockColorID {
            get {
                return this._blockColorID;
            }
            set {
                if ((this._blockColorID != value)) {
                    this._blockColorID = value;
                    this.OnPropertyChanged("BlockColorID");
                }
            }
        }
        
        public virtual uint BlockColorGroupID {
            get {
                return this._blockColorGroupID;
            }
            set {
                if ((this._blockColorGroupID != value)) {
                    this._blockColorGroupID = value;
                    this.OnPropertyChanged("BlockColorGroupID");
                }
            }
        }
        
        public virtual string BlockColorName {
            get {
                return this._blockColorName;
            }
            set {
                if ((this._blockColorName != value)) {
                    this._blockColorName = value;
                    this.OnPropertyChanged("BlockColorName");
                }
            }
        }
        
        protected virtual void Initialize() {
        }
        
        protected override void OnUpdate(VelleVan.Consts.SiSBlockColorInfo updateInfo) {
            // Both IDs are overwritten on every update; a record with group 0 moves the entry to
            // group 0 rather than meaning "unchanged".
            this.BlockColorID = updateInfo.m_uiBlockColorID;
            this.BlockColorGroupID = updateInfo.m_uiBlockColorGroupID;
            // A null name, or one that IsIgnore flags, keeps the existing name.
            if (((updateInfo.m_sBlockColorName != null) 
                        && (VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sBlockColorName) != true))) {
                this.BlockColorName = updateInfo.m_sBlockColorName;
            }
            base.OnUpdate(updateInfo);
        }
    }
}
