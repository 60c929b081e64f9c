using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Class for system state information
    /// </summary>
    public class SiCSystemStatus : DependencyObject
    {
        #region C'tor

        /// <summary>
        /// Default Constructor
        /// </summary>
        private SiCSystemStatus()
        {
        }

        /// <summary>
        /// Initialisierung der SiCSystemStatus-Instanz (Singelton)
        /// </summary>
        public static void InitInstance()
        {
            // The handler is registered together with creation, so repeated calls do not add
            // further handlers.
            if (_instance == null)
            {
                _instance = new SiCSystemStatus();
                _instance.RegisterMessages();
            }
        }

        /// <summary>
        /// Registrierung der GUI-Messages, die von der SiCSystemStatus bearbeitet werden
        /// müssen
        /// </summary>
        private void RegisterMessages()
        {
            // Subscribes to system status messages through the shared message manager.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUISystemStatus)).Register(SystemStatusMessageArrived);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Singleton instance.
        /// </summary>
        public static SiCSystemStatus Instance
        {
            get
            {
                // Every access goes through InitInstance, so the first read creates the instance
                // and subscribes it.
                InitInstance();
                return _instance;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the state of the battery icon.
        /// </summary>
        /// <returns>state of the battery icon</returns>
        private SiEBatteryIconState GetBatteryIconState()
        {
            // Every branch of the chain below assigns this, so the method never returns Ignore.
            SiEBatteryIconState batteryIconState;

            // Es gibt Prio 2 Warning und Critical
            if (_systemStatusInfo?.m_eBatteryStatus == SiEBatteryStatus.NOT_OK)
            {
                batteryIconState = SiEBatteryIconState.BatteryWarning;
            }
            else if (_systemStatusInfo?.m_eBatteryStatus == SiEBatteryStatus.CRITICAL)
            {
                batteryIconState = SiEBatteryIconState.BatteryCritical;
            }
            else if (_systemStatusInfo?.m_eBatteryStatus == SiEBatteryStatus.NOT_PRESENT)
            {
                batteryIconState = SiEBatteryIconState.NoBattery;
            }
            else if (_systemStatusInfo?.m_eBatteryStatus == SiEBatteryStatus.CHARGE_COMPLETE)
            {
                batteryIconState = SiEBatteryIconState.FullyChargedACConnected;
            }
            else if (_systemStatusInfo?.m_eBatteryStatus == SiEBatteryStatus.DISCHARGING)
            {
                batteryIconState = SiEBatteryIconState.BatteryDischarging;
            }
            else // Ansonsten: Laden.
            {
                batteryIconState = SiEBatteryIconState.BatteryCharging;
            }
            return batteryIconState;
        }

        private string GetBatteryCapacity()
        {
            // The capacity is followed by " %", so 80 gives "80 %". The result is an empty string
            // while no status is stored.
            string batteryCapacity = _systemStatusInfo == null ? string.Empty : _systemStatusInfo.m_uiBatteryCapacity.ToString() + " %";
            return batteryCapacity;
        }

        /// <summary>
        /// Empfangsroutine; die Message (SiSSystemStatusInfo) wird entgegen genommen und in der Klasse weiterverarbeitet.
        /// </summary>
        /// <param name="data">Message.</param>
        private void SystemStatusMessageArrived(SiSSystemStatusInfo data)
        {
            // Stored before the battery getters run, because both getters read this field.
            _systemStatusInfo = data;
            SiCContextBarManager.Instance.UpdateBatteryState(GetBatteryIconState(), GetBatteryCapacity());
        }
        #endregion

        #region enum

        public enum SiEBatteryIconState
        {
            Ignore,
            NoBattery,
            FullyChargedACConnected,
            BatteryDischarging,
            BatteryCharging,
            BatteryWarning,
            BatteryCritical
        };
        #endregion
        #region Fields
        private SiSSystemStatusInfo _systemStatusInfo;
        private const uint _batteryWarningLevel = 35;
        private const uint _batteryCriticalLevel = 20;
        private static SiCSystemStatus _instance;
        #endregion
    }
}
