using VelleVan.Consts;
using SiCommonGUI.Commands;

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Helper class to use SiCStackOrderInfo in cs code
    /// </summary>
    public partial class SiCStackOrderInfoViewModel : _SiCStackOrderInfoViewModel
    {
        private SiEDeviceType _machineType;

        /// <summary>
        /// Notify property - Newest machinestype for the user
        /// </summary>
        public SiEDeviceType MachineType
        {
            get { return _machineType; }
        }

        /// <summary>
        /// Only the first entry of EMachineTypeList is read; the base update must run first so the
        /// list reflects the new data.
        /// </summary>
        protected override void OnUpdate(SiSStackOrderInfo data)
        {
            base.OnUpdate(data);

            // Get value for machinesType
            if (EMachineTypeList != null && EMachineTypeList.Count > 0)
            {
                // An empty or missing list leaves the previous machine type, or the enum default, in
                // place, and no change notification is raised.
                _machineType = EMachineTypeList[0].m_eDeviceType;
                OnPropertyChanged("MachineType");
            }
        }

    }
}
