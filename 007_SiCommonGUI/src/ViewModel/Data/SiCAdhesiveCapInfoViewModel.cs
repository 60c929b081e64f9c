/*
 * Mirrors one SiSAdhesiveCapInfo record as a bindable ID and name pair. OnUpdate always copies the
 * ID and copies the name only when it is usable, then calls the base OnUpdate. Setters notify only
 * on a real change.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCAdhesiveCapInfoViewModel : _SiCAdhesiveCapInfoViewModel {
        
        public SiCAdhesiveCapInfoViewModel() {
            this.Initialize();
        }
    }
    
    public abstract class _SiCAdhesiveCapInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSAdhesiveCapInfo> {
        
        private uint _adhesiveCapID;
        
        private string _adhesiveCapName;
        
        public virtual uint AdhesiveCapID {
            get {
                return this._adhesiveCapID;
            }
            set {
                // uint comparison, so resending the same ID, for example 7 after 7, raises no
                // PropertyChanged.
                if ((this._adhesiveCapID != value)) {
                    this._adhesiveCapID = value;
                    this.OnPropertyChanged("AdhesiveCapID");
                }
            }
        }
        
        public virtual string AdhesiveCapName {
            get {
                return this._adhesiveCapName;
            }
            set {
                if ((this._adhesiveCapName != value)) {
                    this._adhesiveCapName = value;
                    this.OnPropertyChanged("AdhesiveCapName");
                }
            }
        }
        
        protected virtual void Initialize() {
        }
        
        protected override void OnUpdate(VelleVan.Consts.SiSAdhesiveCapInfo updateInfo) {
            this.AdhesiveCapID = updateInfo.m_uiAdhesiveCapID;
            // A null name, or one that IsIgnore flags, leaves the current name in place, so an
            // update that carries only the ID keeps the displayed name.
            if (((updateInfo.m_sAdhesiveCapName != null) 
                        && (VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sAdhesiveCapName) != true))) {
                this.AdhesiveCapName = updateInfo.m_sAdhesiveCapName;
            }
            base.OnUpdate(updateInfo);
        }
    }
}
