namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project.
    /// </summary>
    public class SiCToothSelectorConfigurationDefault : SiIToothSelectorConfiguration {
        /// <summary>
        /// When this is false, connector visibility is not forced for every restoration type.
        /// </summary>
        public virtual bool AreConnectorsVisibleRegardlessOfRestorationType { get => false; }
    }
}
