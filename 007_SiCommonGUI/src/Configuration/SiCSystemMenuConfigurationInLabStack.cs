namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration class for inlabstack.
    /// </summary>
    internal class SiCSystemMenuConfigurationInLabStack : SiCSystemMenuConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool HasSystemMenu => true;
    }
}
