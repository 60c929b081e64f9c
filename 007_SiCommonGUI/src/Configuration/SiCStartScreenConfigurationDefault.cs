using SiCommonGUI.Controls.Messages.Level1Messages;
using SiCommonGUI.ViewModel.Tabable.UserControltPages;

namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project. 
    /// </summary>
    public class SiCStartScreenConfigurationDefault : SiIStartScreenConfiguration {
        /// <summary>
        /// The hyperlink stays hidden by default; a derived configuration overrides this to show
        /// it.
        /// </summary>
        public virtual bool IsHyperlinkVisible { get => false; }
    }
}
