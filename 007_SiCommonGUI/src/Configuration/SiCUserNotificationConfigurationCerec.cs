namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// ConfigurationClass for Cerec.
    /// </summary>
    internal class SiCUserNotificationConfigurationCerec : SiCUserNotificationConfigurationDefault
    {
        ///<inheritdoc/>
        public override bool AreToolTipNotificationsAvailable => true;


        ///<inheritdoc/>
        public override bool AreNotificationSoundsAvailable => true;

        /// <inheritdoc/>
        public override bool IsMillingCompletedSoundInitialActivated => true;

        /// <inheritdoc/>
        public override bool PlaySoundWhenMillingCompletedSoundIsDeactivated => false;

        /// <inheritdoc/>
        public override bool IsSingleButtonInMessageBoxDefault => false;

        /// <inheritdoc/>
        public override bool IsAdditionalExportInfoAvailable => true;
    }
}
