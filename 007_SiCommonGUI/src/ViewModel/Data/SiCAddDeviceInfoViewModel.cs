/*
 * Holds the data a device-adding view binds to: the interface, COM port and baud rate choices,
 * plus a network host and port and whether each is valid. OnUpdate copies a SiSAddDeviceInfo
 * record into these properties and then calls the base OnUpdate. The host is copied only when the
 * record supplies a usable string; everything else is overwritten every time. Setters notify only
 * when the stored value differs.
 */
namespace SiCommonGUI.ViewModel.Data {
    
    
    public class SiCAddDeviceInfoViewModel : _SiCAddDeviceInfoViewModel {
        
        public SiCAddDeviceInfoViewModel() {
            this.Initialize();
        }
    }
    
    public abstract class _SiCAddDeviceInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSAddDeviceInfo> {
        
        /// <summary>
        /// Kept as the record's list object itself, not a copy, so this view model and the record
        /// share one instance.
        /// </summary>
        private System.Collections.Generic.List<VelleVan.Consts.SiSInterfaceDescItem> _interfacesList;
        
        private System.Collections.Generic.List<VelleVan.Consts.SiSComPortDescItem> _comPortsList;
        
        private System.Collections.Generic.List<VelleVan.Consts.SiSBaudRateDescItem> _baudRatesList;
        
        private string _networkHost;
        
        private uint _networkPort;
        
        private bool _networkHostValid;
        
        private bool _networkPortValid;
        
        public virtual System.Collections.Generic.List<VelleVan.Consts.SiSInterfaceDescItem> InterfacesList {
            get {
                return this._interfacesList;
            }
            set {
                // List<T> has no == overload, so this is a reference check: a new list with equal
                // items still notifies, while changing the current list in place raises nothing
                // here.
                if ((this._interfacesList != value)) {
                    this._interfacesList = value;
                    this.OnPropertyChanged("InterfacesList");
                }
            }
        }
        
        public virtual System.Collections.Generic.List<VelleVan.Consts.SiSComPortDescItem> ComPortsList {
            get {
                return this._comPortsList;
            }
            set {
                if ((this._comPortsList != value)) {
                    this._comPortsList = value;
                    this.OnPropertyChanged("ComPortsList");
                }
            }
        }
        
        public virtual System.Collections.Generic.List<VelleVan.Consts.SiSBaudRateDescItem> BaudRatesList {
            get {
                return this._baudRatesList;
            }
            set {
                if ((this._baudRatesList != value)) {
                    this._baudRatesList = value;
                    this.OnPropertyChanged("BaudRatesList");
                }
            }
        }
        
        public virtual string NetworkHost {
            get {
                return this._networkHost;
            }
            set {
                if ((this._networkHost != value)) {
                    this._networkHost = value;
                    this.OnPropertyChanged("NetworkHost");
                }
            }
        }
        
        public virtual uint NetworkPort {
            get {
                return this._networkPort;
            }
            set {
                if ((this._networkPort != value)) {
                    this._networkPort = value;
                    this.OnPropertyChanged("NetworkPort");
                }
            }
        }
        
        public virtual bool NetworkHostValid {
            get {
                return this._networkHostValid;
            }
            set {
                if ((this._networkHostValid != value)) {
                    this._networkHostValid = value;
                    this.OnPropertyChanged("NetworkHostValid");
                }
            }
        }
        
        public virtual bool NetworkPortValid {
            get {
                return this._networkPortValid;
            }
            set {
                if ((this._networkPortValid != value)) {
                    this._networkPortValid = value;
                    this.OnPropertyChanged("NetworkPortValid");
                }
            }
        }
        
        protected virtual void Initialize() {
        }
        
        protected override void OnUpdate(VelleVan.Consts.SiSAddDeviceInfo updateInfo) {
            // The three lists are assigned without a null check, so a record carrying null lists
            // clears them for bindings.
            this.InterfacesList = updateInfo.m_InterfacesList;
            this.ComPortsList = updateInfo.m_ComPortsList;
            this.BaudRatesList = updateInfo.m_BaudRatesList;
            // A null host, or one that IsIgnore flags, keeps the previous host, so a record can
            // refresh the lists without erasing user-visible host text.
            if (((updateInfo.m_sNetworkHost != null) 
                        && (VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sNetworkHost) != true))) {
                this.NetworkHost = updateInfo.m_sNetworkHost;
            }
            // The port is copied as any uint; no range check against valid TCP port numbers
            // happens here.
            this.NetworkPort = updateInfo.m_uiNetworkPort;
            // The validity flags are taken from the record, not computed from NetworkHost or
            // NetworkPort, so they can disagree with a host that was skipped above.
            this.NetworkHostValid = updateInfo.m_bNetworkHostValid;
            this.NetworkPortValid = updateInfo.m_bNetworkPortValid;
            base.OnUpdate(updateInfo);
        }
    }
}
