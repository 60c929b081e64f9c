namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration for user notifications
    /// </summary>
    internal class SiCUserNotificationConfigurationConnect : SiCUserNotificationConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool IsSingleButtonInMessageBoxDefault => false;
    }
}
