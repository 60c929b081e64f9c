using System.Security.Principal;
using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// inLabStack specific implementation for the configuration interface for the StackData
    /// </summary>
    internal class SiCStackDataConfigurationInLabStack : SiCStackDataConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool EnableMessageQueuePatientSearch => true;
    }
}
