namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project. 
    /// </summary>
    public class SiCSystemMenuConfigurationDefault : SiISystemMenuConfiguration {
        /// <summary>
        /// There is no system menu by default; subclasses return true to provide one.
        /// </summary>
        public virtual bool HasSystemMenu { get => false; } 
    }
}
