/*
 * Mirrors one SiSAcqAddAreaInfo record as bindable properties. OnUpdate always copies the area
 * type. It copies the content flag only when the record's nullable field holds a value, and then
 * passes the record on to the base list class. Each setter raises PropertyChanged only when the
 * stored value changes, so replaying an identical record produces no notifications.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCAcqAddAreaInfoViewModel : _SiCAcqAddAreaInfoViewModel {
        
        public SiCAcqAddAreaInfoViewModel() {
            // Runs the virtual Initialize hook once, after the base constructors have finished.
            this.Initialize();
        }
    }
    
    public abstract class _SiCAcqAddAreaInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSAcqAddAreaInfo> {
        
        private VelleVan.Consts.ECAIAreaType _areaType;
        
        private bool _hasContent;
        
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
        
        public virtual bool HasContent {
            get {
                return this._hasContent;
            }
            set {
                if ((this._hasContent != value)) {
                    this._hasContent = value;
                    this.OnPropertyChanged("HasContent");
                }
            }
        }
        
        protected virtual void Initialize() {
        }
        
        protected override void OnUpdate(VelleVan.Consts.SiSAcqAddAreaInfo updateInfo) {
            this.AreaType = updateInfo.m_eAreaType;
            // A null m_hasContent keeps the previous HasContent rather than resetting it to false,
            // so a partial record cannot clear the flag.
            if (updateInfo.m_hasContent.HasValue) {
                this.HasContent = updateInfo.m_hasContent.Value;
            }
            base.OnUpdate(updateInfo);
        }
    }
}
