/*
 * Looks up localized captions for mill button types by prefixing the enum member name with "IDS_"
 * and translating it with SiCLanguageManager; a null translation becomes an empty string.
 */
using VelleVan.Consts;
using VelleVan.Types;
using FenraNo.Manager;
using System.Windows.Controls;

namespace SiCommonGUI.Helpers
{
    public static class SiCMillHelper
    {
        public static string GetButtonText(VelleVan.Consts.ENewMillButtonType buttonType)
        {
            object result = SiCLanguageManager.TranslateString("IDS_" + buttonType.ToString(), "");
            if (result != null)
            {
                return (string)result;
            }
            return "";
        }

        public static string GetListButtonText(SiENewMillSelectionListButtonType buttonType)
        {
            // Same lookup as GetButtonText, for selection-list button types.
            object result = SiCLanguageManager.TranslateString("IDS_" + buttonType.ToString(), "");
            if (result != null)
            {
                return (string)result;
            }
            return "";
        }
    }
}
