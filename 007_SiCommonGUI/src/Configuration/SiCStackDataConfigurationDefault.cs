using SiCommonGUI.Controls.Messages.Level1Messages;
using SiCommonGUI.ViewModel.Tabable.UserControltPages;

namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project. 
    /// </summary>
    public class SiCStackDataConfigurationDefault : SiIStackDataConfiguration {
        /// <summary>
        /// Message-queue patient search stays off unless a derived configuration returns true.
        /// </summary>
        public virtual bool EnableMessageQueuePatientSearch { get => false; }
    }
}
