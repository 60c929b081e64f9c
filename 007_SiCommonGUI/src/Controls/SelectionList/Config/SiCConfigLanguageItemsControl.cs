/*
 * Serves as the language entry of the configuration list. Receiving a SiSConfigOptionInfo rebuilds
 * the shared language model from the folders beside the application. Each top-level subfolder
 * whose name is a culture name and which holds SiCommonResources.resources.dll becomes one entry,
 * marked selected when it equals the configured culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList.Config
{
    public class SiCConfigLanguageItemsControl : SiCIconPresenterButton
    {
        private SiSConfigOptionInfo _configOptionInfo;

        static SiCConfigLanguageItemsControl()
        {
            // Points the default style key at this type so the theme style for this class replaces
            // the base button's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCConfigLanguageItemsControl), new FrameworkPropertyMetadata(typeof(SiCConfigLanguageItemsControl)));
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            _configOptionInfo = newItemInfo as SiSConfigOptionInfo;

            if (_configOptionInfo != null)
            {
                GetAvailableCultures();
            }
        }

        private void GetAvailableCultures()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string currentLang = SiCConfigurationManager.Instance.GetCulture();
            // The shared model is cleared first, so each item-info change rebuilds the list
            // instead of appending duplicates.
            SiCConfigLanguageController.Instance.ConfigInfoLanguageModel.ClearItems();

            foreach (string dll in Directory.GetDirectories(dir, "*.*", SearchOption.TopDirectoryOnly))
            {
                DirectoryInfo diNew = new DirectoryInfo(dll);
                CultureInfo ci;
                try
                {
                    // Folder names that are not cultures make GetCultureInfo throw
                    // ArgumentException, and CultureNotFoundException derives from it, so such
                    // folders are skipped.
                    ci = CultureInfo.GetCultureInfo(diNew.Name);
                }
                catch (ArgumentException)
                {
                    //directories not representing cultures
                    continue;
                }
                FileInfo[] resourceDir = diNew.GetFiles("SiCommonResources.resources.dll");
                if (resourceDir.Length > 0)
                {
                    var lanInfo = new SiSConfigLanguageInfo();
                    lanInfo.m_sLanguage = ci.Name;
                    lanInfo.m_sLanguageNativeName = ci.NativeName;

                    // An ordinal, case-sensitive match against the configured culture string marks
                    // at most the entries whose name is exactly equal.
                    if (ci.Name.Equals(currentLang)) lanInfo.isSelected = true;

                    SiCConfigLanguageController.Instance.ConfigInfoLanguageModel.AddItem(lanInfo);
                }
            }
        }

        /// <summary>
        /// True only when both are option infos and their options are equal; a null or other info
        /// type gives false.
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            var itemInfo = info as SiSConfigOptionInfo;

            return itemInfo != null && _configOptionInfo != null &&
                   itemInfo.m_eOption.Equals(_configOptionInfo.m_eOption);
        }
    }
}
