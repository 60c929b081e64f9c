/*
 * Default logging settings; patient search logging is off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    public class SiCLoggingConfigurationDefault : SiILoggingConfiguration
    {
        /// <summary>
        /// The name is read from the application information singleton on every access, not cached
        /// here.
        /// </summary>
        public virtual String ProductNameForProductLogger { get { return SiCApplicationInformationManager.Instance.Product.ToString(); } }
        public virtual Boolean IsPatientSearchLoggingActivated { get { return false; } }
    }
}
