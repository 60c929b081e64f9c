/*
 * Turns a case info type (the bound value) and a button action name (the converter parameter) into
 * a localized tooltip string for case list buttons. Convert parses both inputs as enums and passes
 * them to a nested switch, which picks one fixed resource key per type and action and translates
 * it through SiCLanguageManager. If either parse fails, the result is
 * DependencyProperty.UnsetValue. Parsed pairs with no mapping get an empty string, and conversion
 * back is not supported.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Converters
{
  // temporary converter to get localized strings into tooltips on
  // button for case list items
  public class SiCCaseInfoTypeAndButtonActionToTooltipConverterExtension
    : MarkupExtension, IValueConverter
  {
    /// <summary>
    /// The converter parameter is matched against these names. eCLBA_Unknown is 0 and the following
    /// members take 1 through 5 in order, so a numeric parameter such as "3" also parses, here to
    /// eCLBA_Edit.
    /// </summary>
    public enum ECaseListButtonAction
    {
      eCLBA_Unknown = 0,
      eCLBA_Open,
      eCLBA_Export,
      eCLBA_Edit,
      eCLBA_Delete,
      eCLBA_Unlock
    };

    /// <summary>
    /// Returns the instance itself, so the converter can be written inline in XAML as a markup
    /// extension without a resource entry.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return this;
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      object retVal = DependencyProperty.UnsetValue;
      ECaseListButtonAction caseListButtonAction;
      SiECaseInfoType caseInfoType;
      // Both inputs are parsed from their ToString text, so the value may be the enum itself or
      // its name. A number outside the defined members still parses and then falls to the default
      // branches, giving an empty string.
      if (value != null && parameter != null &&
        Enum.TryParse<ECaseListButtonAction>(parameter.ToString(), out caseListButtonAction) &&
        Enum.TryParse<SiECaseInfoType>(value.ToString(), out caseInfoType))
      {
        // Example: value eIT_EVVOVIK_PICTURE with parameter "eCLBA_Edit" looks up and translates
        // the key IDS_CL_EditPicture.
        retVal = LoadResourceStringForCaseInfoTypeByButtonAction(caseInfoType, caseListButtonAction);
      }
      return retVal;
    }

    /// <summary>
    /// Picks one resource key for each pair of media kind (case, picture, video) and action, so
    /// adding an action means adding a case to each inner switch.
    /// </summary>
    private string LoadResourceStringForCaseInfoTypeByButtonAction(SiECaseInfoType infoType, ECaseListButtonAction buttonAction)
    {
      string result = String.Empty;

      switch (infoType)
      {
        case SiECaseInfoType.eIT_EVVOVIK_CASE:
          {
            switch (buttonAction)
            {
              default:
              case ECaseListButtonAction.eCLBA_Unknown:
                break;
              case ECaseListButtonAction.eCLBA_Open:
                result = SiCLanguageManager.TranslateString("IDS_CL_OpenCase");
                break;
              case ECaseListButtonAction.eCLBA_Export:
                result = SiCLanguageManager.TranslateString("IDS_CL_ExportCase");
                break;
              case ECaseListButtonAction.eCLBA_Edit:
                result = SiCLanguageManager.TranslateString("IDS_CL_EditCase");
                break;
              case ECaseListButtonAction.eCLBA_Delete:
                result = SiCLanguageManager.TranslateString("IDS_CL_DeleteCase");
                break;
              case ECaseListButtonAction.eCLBA_Unlock:
                result = SiCLanguageManager.TranslateString("IDS_CL_UnlockCase");
                break;
            }
            break;
          }
        case SiECaseInfoType.eIT_EVVOVIK_PICTURE:
          {
            switch (buttonAction)
            {
              default:
              case ECaseListButtonAction.eCLBA_Unknown:
                break;
              case ECaseListButtonAction.eCLBA_Open:
                result = SiCLanguageManager.TranslateString("IDS_CL_OpenPicture");
                break;
              case ECaseListButtonAction.eCLBA_Export:
                result = SiCLanguageManager.TranslateString("IDS_CL_ExportPicture");
                break;
              case ECaseListButtonAction.eCLBA_Edit:
                result = SiCLanguageManager.TranslateString("IDS_CL_EditPicture");
                break;
              case ECaseListButtonAction.eCLBA_Delete:
                result = SiCLanguageManager.TranslateString("IDS_CL_DeletePicture");
                break;
              case ECaseListButtonAction.eCLBA_Unlock:
                result = SiCLanguageManager.TranslateString("IDS_CL_UnlockPicture");
                break;
            }
            break;
          }
        case SiECaseInfoType.eIT_EVVOVIK_VIDEO:
          {
            switch (buttonAction)
            {
              default:
              case ECaseListButtonAction.eCLBA_Unknown:
                break;
              case ECaseListButtonAction.eCLBA_Open:
                result = SiCLanguageManager.TranslateString("IDS_CL_OpenVideo");
                break;
              case ECaseListButtonAction.eCLBA_Export:
                result = SiCLanguageManager.TranslateString("IDS_CL_ExportVideo");
                break;
              case ECaseListButtonAction.eCLBA_Edit:
                result = SiCLanguageManager.TranslateString("IDS_CL_EditVideo");
                break;
              case ECaseListButtonAction.eCLBA_Delete:
                result = SiCLanguageManager.TranslateString("IDS_CL_DeleteVideo");
                break;
              case ECaseListButtonAction.eCLBA_Unlock:
                result = SiCLanguageManager.TranslateString("IDS_CL_UnlockVideo");
                break;
            }
            break;
          }
        // eIT_NONE and any other type get no tooltip text.
        case SiECaseInfoType.eIT_NONE:
        default:
          break;
      }

      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
