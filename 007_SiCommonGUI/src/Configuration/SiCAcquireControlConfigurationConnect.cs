using FenraNo.Arch;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Default implementation for the acquire control configuration interface
    /// </summary>
    internal class SiCAcquireControlConfigurationConnect : SiCAcquireControlConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool IsNewGuidedScanningMode => true;
    }
}
