/*
 * Maps a configuration-option selection-list item to its images, texts and check states. Keys are
 * built from the SiEConfigOptions name. The converter parameter acts in one of two ways: a null or
 * AutomationID parameter selects the default 80 image size and the plain caption, while any other
 * parameter is appended to the key as a suffix or used as a check-state selector. For PaintFile
 * details, the ExtendedInfo property inserts an extra key segment.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigOptionToResourceConverter : SiCTileResourceConverterBase
    {
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            SiCSelectionListItemAutoModel selectionItem = value as SiCSelectionListItemAutoModel;
            if (selectionItem == null)
            {
                return DependencyProperty.UnsetValue;
            }
            // The cast assumes the Option property holds an SiEConfigOptions value. It is read for
            // every target type, so the item must carry it.
            VelleVan.Consts.SiEConfigOptions option = (VelleVan.Consts.SiEConfigOptions)selectionItem.GetProperty("Option");
            // Null and AutomationID share the default path. Here images use the 80 suffix, for
            // example IDI_<option>80, and text targets other than string fall through to the unset
            // result.
            if ((parameter == null) || (parameter.Equals("AutomationID")))
            {
                if( targetType == typeof(Brush) )
                {
                    return FindImageBrush("IDI_" + option + "80");
                }
                if (targetType == typeof(ImageSource))
                {
                    ImageBrush imageBrush = FindImageBrush("IDI_" + option + "80");
                    if (imageBrush != null)
                    {
                        return imageBrush.ImageSource;
                    }
                    return FindImageSource("IDI_" + option + "80");
                }
                if( targetType == typeof(string) )
                {
                    if ((parameter != null) && (parameter.Equals("AutomationID")))
                    {
                        // Returns the name of the enum value as the automation ID.
                        return option.ToString();
                    }
                    // A null parameter gives the translated caption under IDS_<option>.
                    return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + option, "");
                }
             }
            else
            {
                // Any other parameter becomes the key suffix. With parameter 420, a Brush target
                // looks up IDI_<option>420.
                if( targetType == typeof(Brush) )
                {
                    return FindImageBrush("IDI_" + option + parameter.ToString());
                }
                if (targetType == typeof(ImageSource))
                {
                    ImageBrush imageBrush = FindImageBrush("IDI_" + option + parameter.ToString());
                    if (imageBrush != null)
                    {
                        return imageBrush.ImageSource;
                    }
                    return FindImageSource("IDI_" + option + parameter.ToString());
                }
                // Object targets and string targets produce the same text by the same rules.
                if (targetType == typeof(object))
                {
                    // Only PaintFile with the Detail parameter reads ExtendedInfo, which is cast
                    // to SiEExtendedConfigInfo.
                    if (option == SiEConfigOptions.PaintFile && parameter.ToString().Equals("Detail"))
                    {
                        VelleVan.Consts.SiEExtendedConfigInfo extendedConfigInfo = (VelleVan.Consts.SiEExtendedConfigInfo)selectionItem.GetProperty("ExtendedInfo");
                        if (extendedConfigInfo == SiEExtendedConfigInfo.DataBase)
                        {
                            // DataBase inserts XG into the key, giving IDS_PaintFileXGDetail.
                            return FenraNo.Manager.SiCLanguageManager.TranslateString(String.Format("IDS_{0}{1}{2}", option, "XG", parameter.ToString()), "");
                        }
                        else if (extendedConfigInfo == SiEExtendedConfigInfo.StandardDataBase)
                        {
                            // StandardDataBase inserts 4 into the key, giving
                            // IDS_PaintFile4Detail.
                            return FenraNo.Manager.SiCLanguageManager.TranslateString(String.Format("IDS_{0}{1}{2}", option, "4", parameter.ToString()), "");
                        }
                        // Any other ExtendedInfo value uses the plain key IDS_PaintFileDetail.
                        return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + option + parameter.ToString(), "");
                    }
                    // For other options or parameters, the parameter's text is appended: option X
                    // with parameter Y gives IDS_XY.
                    return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + option + parameter, "");
                }
                if (targetType == typeof(string))
                {
                    if (option == SiEConfigOptions.PaintFile && parameter.ToString().Equals("Detail"))
                    {
                        VelleVan.Consts.SiEExtendedConfigInfo extendedConfigInfo = (VelleVan.Consts.SiEExtendedConfigInfo)selectionItem.GetProperty("ExtendedInfo");
                        if (extendedConfigInfo == SiEExtendedConfigInfo.DataBase)
                        {
                            return FenraNo.Manager.SiCLanguageManager.TranslateString(String.Format("IDS_{0}{1}{2}", option, "XG", parameter.ToString()), "");
                        }
                        else if (extendedConfigInfo == SiEExtendedConfigInfo.StandardDataBase)
                        {
                            return FenraNo.Manager.SiCLanguageManager.TranslateString(String.Format("IDS_{0}{1}{2}", option, "4", parameter.ToString()), "");
                        }
                        return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + option + parameter.ToString(), "");
                    }
                    return FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + option + parameter, "");

                }
                // Radio-style check states come from BoolValue, which must hold a bool. CheckedYes
                // returns BoolValue itself and CheckedNo returns its opposite. So BoolValue false
                // gives CheckedNo true and CheckedYes false. Any other parameter ends unset.
                if (targetType == typeof(bool?))
                {
                    bool boolValue = (bool)selectionItem.GetProperty("BoolValue");
                    if (boolValue == false)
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
            }

            return DependencyProperty.UnsetValue;
        }
        #endregion

    }
     
}
