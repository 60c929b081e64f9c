/*
 * Supplies text, icon and visibility for main-scene hints, keyed from the bound value's ToString
 * result. String targets translate "IDS_MainSceneHint_" plus that text. The exception is a
 * SiCMainSceneHintInfoViewModel with the "AutomationID" parameter, which gets "MainSceneHint_"
 * plus its HintId. Brush targets look up "IDI_MainSceneHint_" plus that text in the application
 * resources. Visibility targets are handled only for a SiEHintType value with a non-null
 * parameter.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Converter for the main scene hints
    /// </summary>
    public class SiCMainSceneHintToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            // string
            if (targetType == typeof(string))
            {
                // A hint view model without the AutomationID parameter falls through and is keyed
                // by its own ToString result like any other value.
                if (value is SiCMainSceneHintInfoViewModel itemVM)
                {
                    if (parameter?.ToString() == "AutomationID")
                        return string.Format("MainSceneHint_{0}", itemVM.HintId);
                }
                string sourceId = string.Format("IDS_MainSceneHint_{0}", value.ToString());
                return SiCLanguageManager.TranslateString(sourceId, "");
            }
            // Brush
            else if (targetType == typeof(Brush))
            {
                string sourceId = string.Format("IDI_MainSceneHint_{0}", value.ToString());
                // TryFindResource returns null for a missing key, and a missing or non-Brush
                // resource falls through to UnsetValue.
                Brush iconSource = System.Windows.Application.Current.TryFindResource(sourceId) as Brush;
                if (iconSource != null)
                    return iconSource; // return resource directly
            }
            // Visibility (param = "Text", "Graphic")
            else if (targetType == typeof(Visibility) && value is SiEHintType hintType && parameter != null)
            {
                // Lower-casing makes the parameter match case-insensitively. A Graphic hint is
                // Visible with parameter "Graphic" and Hidden with "Text", while Text_Graphic is
                // Visible for any parameter.
                string hintVisibilityState = parameter.ToString().ToLower();
                switch (hintType)
                {
                    case SiEHintType.Graphic:
                        return hintVisibilityState == "graphic" ? Visibility.Visible : Visibility.Hidden;
                    case SiEHintType.Text:
                        return hintVisibilityState == "text" ? Visibility.Visible : Visibility.Hidden;
                    case SiEHintType.Text_Graphic:
                        return Visibility.Visible;
                    default:
                        return Visibility.Hidden;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
