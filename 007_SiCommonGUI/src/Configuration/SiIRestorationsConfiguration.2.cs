namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Starting point for restorations related configuration options
    /// </summary>
    public interface SiIRestorationsConfiguration
    {
        /// <summary>
        /// Option to show the progress of milling on restoration parent buttons.
        /// </summary>
        bool ShowMillingProgessOnParentResotration { get; }
    }
}
