using FenraNo;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// cerec speficic implementation of the configuration interface for the UiLock configuration
    /// </summary>
    internal class SiCUiLockConfigurationCerec : SiCUiLockConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool IsPartialUiLockEnabled
        {
            get
            {
                // Partial UI lock is enabled only under the V4EX control style; every other style
                // gives false.
                if (SiCThemeSettings.CurrentControlStyle != EControlStyle.V4EX)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
