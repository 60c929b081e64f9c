/*
 * Mirrors one SiSAcqAreaCalculationInfo record as bindable properties for an area's calculation
 * state. OnUpdate copies the area type and progress on every update. It copies the GUID only when
 * the incoming string is usable, then calls the base OnUpdate. Setters raise PropertyChanged only
 * on an actual change.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCAcqAreaCalculationInfoViewModel : _SiCAcqAreaCalculationInfoViewModel {
        
        public SiCAcqAreaCalculationInfoViewModel() {
            this.Initialize();
        }
    }
    
    public abstract class _SiCAcqAreaCalculationInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSAcqAreaCalculationInfo> {
        
        private VelleVan.Consts.ECAIAreaType _areaType;
        
        private string _gUID;
        
        private int _calculationProgress;
        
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
        
        public virtual string GUID {
            get {
                return this._gUID;
            }
            set {
                // Both operands are typed string, so this compares text rather than references,
                // and an equal but separate string does not notify.
                if ((this._gUID != value)) {
                    this._gUID = value;
                    this.OnPropertyChanged("GUID");
                }
            }
        }
        
        public virtual int CalculationProgress {
            get {
                return this._calculationProgress;
            }
            set {
                if ((this._calculationProgress != value)) {
                    this._calculationProgress = value;
                    this.OnPropertyChanged("CalculationProgress");
                }
            }
        }
        
        protected virtual void Initialize() {
        }
        
        protected override void OnUpdate(VelleVan.Consts.SiSAcqAreaCalculationInfo updateInfo) {
            this.AreaType = updateInfo.m_eAreaType;
            // A null GUID, or one that SiSStringTemplates.IsIgnore flags, leaves the current GUID
            // untouched, so a record can update progress without resending the identifier.
            if (((updateInfo.m_sGUID != null) 
                        && (VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sGUID) != true))) {
                this.GUID = updateInfo.m_sGUID;
            }
            // Progress is copied as-is with no clamping; any int, including negative values,
            // reaches bindings.
            this.CalculationProgress = updateInfo.m_iCalculationProgress;
            base.OnUpdate(updateInfo);
        }
    }
}
