/*
 * Default sound notification settings for milling completed and milling error, each given as a key
 * name, an initial activation state and a flag for playing when deactivated; all four flags are
 * true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    public class SiCUserNotificationConfigurationDefault : SiIUserNotificationConfiguration
    {
        /// <summary>
        /// Each key name is a plain string equal to its property name without the KeyName suffix.
        /// </summary>
        public virtual String IsMillingCompletedSoundActivatedKeyName { get { return "IsMillingCompletedSoundActivated"; } }
        public virtual Boolean IsMillingCompletedSoundInitialActivated { get { return true; } }
        public virtual Boolean PlaySoundWhenMillingCompletedSoundIsDeactivated { get { return true; } }
        public virtual String IsMillingErrorSoundActivatedKeyName { get { return "IsMillingErrorSoundActivated"; } }
        public virtual Boolean IsMillingErrorSoundInitialActivated { get { return true; } }
        public virtual Boolean PlaySoundWhenMillingErrorSoundIsDeactivated { get { return true; } }
    }
}
