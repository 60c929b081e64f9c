/*
 * A list box that, when created, loads every culture the language manager offers into the shared
 * language configuration model, sorted by native name, and marks the culture matching the
 * configured one as selected.
 */
using System.Linq;
using System.Windows.Controls;
using SiCommonGUI.Controls.SelectionList.Config;
using SiCommonGUI.Managers;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCLanguageSelectionListBox : ListBox
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SiCLanguageSelectionListBox()
        {
            // Runs on every construction, so each new instance rebuilds the shared model.
            GetAvailableCultures();
        }

        /// <summary>
        /// Get supported languages from the language manager.
        /// </summary>
        private void GetAvailableCultures()
        {
            // Compared ordinally, so the match is exact and case-sensitive; if no culture name
            // equals it, no item is selected.
            string startLanguage = SiCConfigurationManager.Instance.GetCulture();

            SiCConfigLanguageModel model = SiCConfigLanguageController.Instance.ConfigInfoLanguageModel;
            // Clearing first keeps a second instance from adding every culture again.
            model.ClearItems();

            // enrol cultures and order alphabetically
            foreach (var language in SiCLanguageManager.AvailabileCultures.OrderBy(o => o.NativeName).Select(
                    culture => new SiSConfigLanguageInfo { m_sLanguage = culture.Name, m_sLanguageNativeName = culture.NativeName, isSelected = string.CompareOrdinal(culture.Name, startLanguage) == 0 }))
            {
                model.AddItem(language);
            }
        }
    }
}
