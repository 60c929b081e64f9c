namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project.
    /// </summary>
    class SiCUiLockConfigurationDefault : SiIUiLockConfiguration {
        /// <summary>
        /// Partial UI locking is off in this default; overrides return true to enable it.
        /// </summary>
        public virtual bool IsPartialUiLockEnabled { get => false; }
    }
}
