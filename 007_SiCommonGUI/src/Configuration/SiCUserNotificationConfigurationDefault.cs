/*
 * Default notification settings: tooltips and sounds are available and both milling sounds start
 * activated. The key names are plain strings that a derived class may change by override.
 */
namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project.
    /// </summary>
    public class SiCUserNotificationConfigurationDefault : SiIUserNotificationConfiguration {

        public virtual bool AreToolTipNotificationsAvailable                         { get => true;                                                  }
        public virtual bool AreNotificationSoundsAvailable                           { get => true;                                                  }

        /// <summary>
        /// The key name string for the milling-completed sound switch equals the property name
        /// IsMillingCompletedSoundActivated.
        /// </summary>
        public virtual string   IsMillingCompletedSoundActivatedKeyName              { get => "IsMillingCompletedSoundActivated";                    }
        public virtual bool     IsMillingCompletedSoundInitialActivated              { get => true;                                                  }
        /// <summary>
        /// Defaults to true. The error sound below uses the same trio of key name, initial state
        /// and this flag.
        /// </summary>
        public virtual bool     PlaySoundWhenMillingCompletedSoundIsDeactivated      { get => true;                                                  }

        public virtual string   IsMillingErrorSoundActivatedKeyName                  { get => "IsMillingErrorSoundActivated";                        }
        public virtual bool     IsMillingErrorSoundInitialActivated                  { get => true;                                                  }
        public virtual bool     PlaySoundWhenMillingErrorSoundIsDeactivated          { get => true;                                                  }

        public virtual bool     IsSingleButtonInMessageBoxDefault                    { get => true;                                                  }
        /// <summary>
        /// The only member of this class that returns false.
        /// </summary>
        public virtual bool     IsAdditionalExportInfoAvailable                      { get => false;                                                 }
    }
}
