/*
 * Converts a SiCConfigOptionInfoViewModel into tile resources keyed by its SiEConfigOptions value
 * and steered by the converter parameter. A null or "AutomationID" parameter takes the default
 * path: "IDI_<option>80" images, the enum name or the translated "IDS_<option>" text for strings,
 * and "FLAT_<option>" geometry. Any other parameter is appended to the image and text keys in
 * place of the "80" suffix, so one option can supply several images and texts. The same parameter
 * also sets a Nullable<Boolean> checked state from the view model's BoolValue. For OPTION_EMILLIP
 * with parameter "Detail", the view model's ExtendedInfo picks a variant text key; unmatched cases
 * return DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;

using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigOptionInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
    {
        #region IValueConverter

        #region Methods

        public override Object Convert(Object           value,
                                       Type             targetType, 
                                       Object           parameter, 
                                       CultureInfo      culture)
        {
            // Init return value
            Object returnValue = System.Windows.DependencyProperty.UnsetValue;

            // Destructure incoming value
            if (value == null) return returnValue;
            SiCConfigOptionInfoViewModel item = value as SiCConfigOptionInfoViewModel;
            if (item == null) return returnValue;

            // Look up config option
            SiEConfigOptions configOption = item.Option;

            // Retrieve resource for xlator data type
            if (parameter == null || parameter.Equals("AutomationID"))
            {
                // A null parameter lands in this default path too, so the parameter checks inside
                // this block must test for null before calling Equals.
                if (targetType == typeof(System.Windows.Media.Brush))
                {
                    // Image should contain source IDI_XXX80
                    returnValue = FindImageBrush("IDI_" + configOption + "80");
                }
                else if (targetType == typeof(System.Windows.Media.ImageSource))
                {
                    // The brush lookup comes first and its ImageSource is unwrapped.
                    // FindImageSource with the same key is asked only when no brush exists.
                    System.Windows.Media.ImageBrush imgBrush = FindImageBrush("IDI_" + configOption + "80");
                    if (imgBrush != null)
                    {
                        returnValue = imgBrush.ImageSource;
                    }
                    else
                    {
                        returnValue = FindImageSource("IDI_" + configOption + "80");
                    }
                }
                else if (targetType == typeof(String))
                {
                    // Null gives the translated text; "AutomationID" gives the bare enum name,
                    // which does not change with the UI language.
                    if (parameter != null && parameter.Equals("AutomationID"))
                    {
                        // Returns the name of the enum value as a string.
                        returnValue = configOption.ToString();
                    }
                    else
                    {
                        returnValue = SiCLanguageManager.TranslateString("IDS_" + configOption, "");
                    }
                }
                else if (targetType == typeof(System.Windows.Media.Geometry))
                {
                    // The default-path geometry uses the key "FLAT_<option>".
                    returnValue = FindGeometry("FLAT_" + configOption);
                }
            }
            else
            {
                // Retrieve resource for xlator data type
                if (targetType == typeof(System.Windows.Media.Brush))
                {
                    // Image should contain source IDI_XXX80
                    returnValue = FindImageBrush("IDI_" + configOption + parameter.ToString());
                }
                else if (targetType == typeof(System.Windows.Media.ImageSource))
                {
                    // As in the Brush branch above, the parameter replaces the "80" suffix, e.g.
                    // parameter "Large" gives "IDI_<option>Large". The brush is tried first, then
                    // FindImageSource with the same key.
                    System.Windows.Media.ImageBrush imgBrush = FindImageBrush("IDI_" + configOption + parameter.ToString());
                    if (imgBrush != null)
                    {
                        returnValue = imgBrush.ImageSource;
                    }
                    else
                    {
                        returnValue = FindImageSource("IDI_" + configOption + parameter.ToString());
                    }
                }
                else if (targetType == typeof(System.Object))
                {
                    // The Object and String branches run the same text logic. For OPTION_EMILLIP
                    // with parameter "Detail", the extended info inserts an infix between the
                    // option name and the parameter; every other pair uses the plain key.
                    if (configOption == SiEConfigOptions.OPTION_EMILLIP && parameter.ToString().Equals("Detail") )
                    {
                        // extended config 
                        SiEExtendedConfigInfo extInfo = item.ExtendedInfo;
                        // ExtendedInfo is read only in this special case. eCECGO gives
                        // "IDS_OPTION_EMILLIPXGDetail", eCECO gives "IDS_OPTION_EMILLIP4Detail",
                        // and any other value gives "IDS_OPTION_EMILLIPDetail".
                        if (extInfo == SiEExtendedConfigInfo.eCECGO)
                        {
                            returnValue = SiCLanguageManager.TranslateString(string.Format("IDS_{0}{1}{2}", configOption.ToString(), "XG", parameter.ToString()), "");
                        }
                        else if (extInfo == SiEExtendedConfigInfo.eCECO)
                        {
                            returnValue = SiCLanguageManager.TranslateString(string.Format("IDS_{0}{1}{2}", configOption.ToString(), "4", parameter.ToString()), "");
                        }
                        else
                        {
                            returnValue = SiCLanguageManager.TranslateString("IDS_" + configOption.ToString() + parameter.ToString(), "");
                        }
                    }
                    else
                    {
                        // The key is the option name followed by the parameter's text, e.g.
                        // parameter "Detail" on another option gives "IDS_<option>Detail".
                        returnValue = SiCLanguageManager.TranslateString("IDS_" + configOption.ToString() + parameter, "");
                    }
                }
                else if (targetType == typeof(String))
                {
                    // Repeats the Object branch for String-typed bindings, so both produce the
                    // same keys. A change to the key rules has to be made in both branches.
                    if (configOption == SiEConfigOptions.OPTION_EMILLIP && parameter.ToString().Equals("Detail"))
                    {
                        // extended config 
                        SiEExtendedConfigInfo extInfo = item.ExtendedInfo;
                        if (extInfo == SiEExtendedConfigInfo.eCECGO)
                        {
                            returnValue = SiCLanguageManager.TranslateString(string.Format("IDS_{0}{1}{2}", configOption.ToString(), "XG", parameter.ToString()), "");
                        }
                        else if (extInfo == SiEExtendedConfigInfo.eCECO)
                        {
                            returnValue = SiCLanguageManager.TranslateString(string.Format("IDS_{0}{1}{2}", configOption.ToString(), "4", parameter.ToString()), "");
                        }
                        else
                        {
                            returnValue = SiCLanguageManager.TranslateString("IDS_" + configOption.ToString() + parameter.ToString(), "");
                        }
                    }
                    else
                    {
                        returnValue = SiCLanguageManager.TranslateString("IDS_" + configOption.ToString() + parameter, "");
                    }
                }
                else if (targetType == typeof(System.Nullable<Boolean>))
                {
                    // "CheckedNo" returns BoolValue unchanged and "CheckedYes" returns its
                    // inverse. For example, with BoolValue false a control bound with "CheckedYes"
                    // is checked and one bound with "CheckedNo" is not. Any other parameter leaves
                    // the branch without a value and returns UnsetValue.
                    Boolean val = item.BoolValue;
                    if (val)
                    {
                        if (parameter.Equals("CheckedNo"))
                        {
                            return true;
                        }
                        else if (parameter.Equals("CheckedYes"))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (parameter.Equals("CheckedNo"))
                        {
                            return false;
                        }
                        else if (parameter.Equals("CheckedYes"))
                        {
                            return true;
                        }
                    }
                }
                else if (targetType == typeof(System.Windows.Media.Geometry))
                {
                    // Geometry ignores the parameter and uses the same "FLAT_<option>" key as the
                    // default path.
                    returnValue = FindGeometry("FLAT_" + configOption);
                }
            }

            // Return
            return returnValue;
        }

        #endregion
        #endregion
    }
}
