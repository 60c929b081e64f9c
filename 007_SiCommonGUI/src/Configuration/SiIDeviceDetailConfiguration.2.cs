namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Interface for device detail configuration options
    /// </summary>
    public interface SiIDeviceDetailConfiguration
    {
        /// <summary>
        /// Configuration option for camera device detail auto start. 
        /// If enabled camera device detail page will start automatically 
        /// camera preview when page is becoming visible and only acquisition/restorationtype toollist items will be shown.
        /// </summary>
        /// <value>
        /// True if enabled, false otherwise.
        /// </value>
        bool IsCameraDeviceDetailAutoStartEnabled { get; }

        /// <summary>
        /// Configuration option for 3D-printer device specific settings.
        /// If enabled, 3D-printer settings are available for workflow and device functions.
        /// </summary>
        /// <value>
        /// True if enabled, false otherwise.
        /// </value>
        bool Is3DPrinterSettingsAvailable { get; }
    }
}
