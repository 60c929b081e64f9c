namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Implementation for CERECInLAB
    /// </summary>
    internal class SiCFeatureHintsConfigurationInLab : SiCFeatureHintsConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool CanShowFeatureHints => true;
    }
}
