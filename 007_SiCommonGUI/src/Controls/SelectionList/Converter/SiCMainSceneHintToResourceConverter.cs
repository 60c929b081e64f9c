/*
 * Maps hint values to a translated label, a brush or a Visibility. Labels and brushes use keys
 * built from value.ToString(), with the prefixes "IDS_MainSceneHint_" and "IDI_MainSceneHint_".
 * For Visibility, the value must be a SiEHintType and the parameter names the element being bound,
 * "graphic" or "text". This lets two elements show only the one that matches the hint type, while
 * an undefined type shows both.
 */
using FenraNo.Configurations;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    /// <summary>
    /// Konvertiert einen MainSceneHint-ViewModel Typ in das entsprechende Label
    /// </summary>
    public class SiCMainSceneHintToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            if (targetType == typeof(string))
            {
                var helpTextViewModel = value as SiCommonGUI.ViewModel.Data.SiCMainSceneHintInfoViewModel;
                if (helpTextViewModel != null )
                {
                    // Only a hint info view model can produce an automation id, and that id is
                    // built from its HintId.
                    if (parameter?.ToString() == "AutomationID")
                    {
                        return String.Format("MainSceneHint_{0}", helpTextViewModel.HintId);
                    }
                }
                // Every other string case, including a hint view model without the AutomationID
                // parameter, translates a key built from value.ToString() rather than from HintId.
                return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_MainSceneHint_" + value.ToString(), "");
            }
            else if (targetType == typeof(Brush))
            {
                // A missing resource, or a resource that is not a Brush, fails this pattern match
                // and falls through to UnsetValue.
                if (Application.Current.TryFindResource("IDI_MainSceneHint_" + value.ToString()) is Brush brush)
                {
                    return brush;
                }
            }
            else if (targetType == typeof(Visibility) && value is VelleVan.Consts.SiEHintType && parameter != null)
            {
                // Lowercasing makes the match case-insensitive, so a parameter of "Graphic" still
                // matches "graphic".
                var targetTypeStr = parameter.ToString().ToLower();
                switch ((VelleVan.Consts.SiEHintType)value)
                {
                    case VelleVan.Consts.SiEHintType.enumGraphicalText:
                        if (targetTypeStr == "graphic")
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case VelleVan.Consts.SiEHintType.enumText:
                        if (targetTypeStr == "text")
                        {
                            return Visibility.Visible;
                        }
                        break;
                    // An undefined hint type is visible for any parameter.
                    case VelleVan.Consts.SiEHintType.enumUndefined:
                        return Visibility.Visible;
                }
                // Hidden keeps the element's layout space, unlike Collapsed.
                return Visibility.Hidden;
            }
            return DependencyProperty.UnsetValue;
        }
    }
}
