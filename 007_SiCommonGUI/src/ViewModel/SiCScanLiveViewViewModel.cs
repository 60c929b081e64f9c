/*
 * Wraps a scan live-view message so the UI can bind to it. The four flag properties read and write
 * nullable fields inside the wrapped message, and a null field reads as false. Scanner status,
 * icon and description are held in the view model itself. Update merges a partial message into
 * this state. OnItemInfoChanged announces every property when the wrapped message is swapped.
 * SendScanLiveViewDataData builds a message holding only the requested changes and posts it,
 * without changing local state.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel
{
    public class SiCScanLiveViewViewModel : SiCItemInfoViewModel<SMessageScanLiveViewData>
    {
        public bool HDRVisible
        {
            get
            {
                // A null field reads as false, so an unreported flag shows as inactive.
                return base.ItemInfo.m_tsHDRVisible ?? false;
            }
            private set
            {
                // Writes straight into the wrapped message's field, so the message object and this
                // property always hold the same value.
                base.SetField(ref base.ItemInfo.m_tsHDRVisible, value, nameof(HDRVisible));
            }
        }

        public bool HDRActive
        {
            get
            {
                return base.ItemInfo.m_tsHDRActive ?? false;
            }
            private set
            {
                base.SetField(ref base.ItemInfo.m_tsHDRActive, value, nameof(HDRActive));
            }
        }

        public bool MultiDieActive
        {
            get
            {
                return base.ItemInfo.m_tsMultiDieActive ?? false;
            }
            private set
            {
                base.SetField(ref base.ItemInfo.m_tsMultiDieActive, value, nameof(MultiDieActive));
            }
        }

        public bool SingleDieActive
        {
            get
            {
                return base.ItemInfo.m_tsSingleDieActive ?? false;
            }
            private set
            {
                base.SetField(ref base.ItemInfo.m_tsSingleDieActive, value, nameof(SingleDieActive));
            }
        }

        /// <summary>
        /// Kept outside the wrapped message, so replacing ItemInfo does not reset these three
        /// values even though change notifications are raised for them.
        /// </summary>
        private SiEScannerStatus _scannerStatus;
        public SiEScannerStatus ScannerStatus
        {
            get { return _scannerStatus; }
            private set { SetField(ref _scannerStatus, value); }
        }

        private ImageSource _scannerStatusIcon;
        public ImageSource ScannerStatusIcon
        {
            get { return _scannerStatusIcon; }
            private set { SetField(ref _scannerStatusIcon, value); }
        }

        private string _scannerStatusDescription;
        public string ScannerStatusDescription
        {
            get { return _scannerStatusDescription; }
            private set { SetField(ref _scannerStatusDescription, value); }
        }

        public SiCScanLiveViewViewModel(SMessageScanLiveViewData itemInfo)
            : base(itemInfo)
        {
        }

        protected override void OnItemInfoChanged(SMessageScanLiveViewData oldValue, SMessageScanLiveViewData newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);

            // The flag getters now read from the new message, so bindings must be told to re-read
            // them. The status properties are announced too, although their backing fields are
            // unchanged here.
            OnPropertyChanged(nameof(HDRVisible));
            OnPropertyChanged(nameof(HDRActive));
            OnPropertyChanged(nameof(MultiDieActive));
            OnPropertyChanged(nameof(SingleDieActive));
            OnPropertyChanged(nameof(ScannerStatus));
            OnPropertyChanged(nameof(ScannerStatusIcon));
            OnPropertyChanged(nameof(ScannerStatusDescription));
        }

        public override void Update(SMessageScanLiveViewData updateInfo)
        {
            // After the base merge, each field below is copied only when the update carries it. A
            // partial message therefore leaves the other flags as they were.
            base.Update(updateInfo);

            if (updateInfo.m_tsHDRVisible != null)
            {
                HDRVisible = updateInfo.m_tsHDRVisible.Value;
            }
            if (updateInfo.m_tsHDRActive != null)
            {
                HDRActive = updateInfo.m_tsHDRActive.Value;
            }
            if (updateInfo.m_tsMultiDieActive != null)
            {
                MultiDieActive = updateInfo.m_tsMultiDieActive.Value;
            }
            if (updateInfo.m_tsSingleDieActive != null)
            {
                SingleDieActive = updateInfo.m_tsSingleDieActive.Value;
            }
            // Unknown means the update carries no status. For example, an update carrying only
            // m_tsHDRActive = true leaves status, icon and description untouched.
            if (updateInfo.m_eScannerStatus != SiEScannerStatus.Unknown)
            {
                ScannerStatus = updateInfo.m_eScannerStatus;
                // Icon and description are looked up from key patterns combined with the status
                // value, and are refreshed only together with the status.
                ScannerStatusIcon = SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}", updateInfo.m_eScannerStatus);
                ScannerStatusDescription = SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}", updateInfo.m_eScannerStatus);
            }
        }

        public void SendScanLiveViewDataData(bool clickMultiDie, bool clickSingleDie, bool clickHDR, bool clickDevice)
        {
            // Starts empty, so every field the caller did not request stays null or Unknown, which
            // this class's Update treats as no change.
            var objScanLiveViewData = new SMessageScanLiveViewData();

            // Toggles HDR by sending the inverse of the current value, so false is sent as true.
            if (clickHDR) { objScanLiveViewData.m_tsHDRActive = !(this.HDRActive); }
            if (clickMultiDie) {
                objScanLiveViewData.m_tsSingleDieActive = true;
                objScanLiveViewData.m_tsMultiDieActive = false;
            }
            // If both die flags are clicked, this block runs second and its values are the ones
            // sent.
            if (clickSingleDie) {
                objScanLiveViewData.m_tsSingleDieActive = false;
                objScanLiveViewData.m_tsMultiDieActive = true;
            }
            if (clickDevice) {
                // A device click requests MeasurementStopped as the scanner status.
                objScanLiveViewData.m_eScannerStatus = SiEScannerStatus.MeasurementStopped;
            }

            // Posted through the shared message manager; no property of this view model changes
            // here.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAScanLiveView(objScanLiveViewData));
        }
    }
}
