/*
 * Turns a SiCConfigInfoViewModel into tile resources, with its SiEConfig value as the only key and
 * the binding's target type choosing the form. Brush and ImageSource targets get the image
 * "IDI_<config>80". String targets get either the bare enum name for automation IDs or the
 * "IDS_<config>" text from SiCLanguageManager. Geometry targets get the "FLAT_<config>" resource.
 * A null value, another view-model type or an unlisted target type gives
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;

using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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
            SiCConfigInfoViewModel item = value as SiCConfigInfoViewModel;
            if (item == null) return returnValue;

            // Look up config 
            SiEConfig config = item.Config;

            // Retrieve resource for xlator data type
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                // Image should contain source IDI_XXX80
                returnValue = FindImageBrush("IDI_" + config + "80");
            }
            else if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                // The brush comes first and its ImageSource is unwrapped. FindImageSource with the
                // same key is used only when no brush is found.
                System.Windows.Media.ImageBrush imgBrush = FindImageBrush("IDI_" + config + "80");
                if (imgBrush != null)
                {
                    returnValue = imgBrush.ImageSource;
                }
                else
                {
                    returnValue = FindImageSource("IDI_" + config + "80");
                }
            }
            else if (targetType == typeof(String))
            {
                // Any parameter other than "AutomationID", including null, selects the translated
                // text.
                if (parameter != null && parameter.Equals("AutomationID"))
                {
                    // The enum name is not translated, so the automation ID stays the same in
                    // every UI language.
                    returnValue = config.ToString();
                }
                else
                {
                    returnValue = SiCLanguageManager.TranslateString("IDS_" + config, "");
                }
            }
            else if (targetType == typeof(System.Windows.Media.Geometry))
            {
                // Geometry keys use the "FLAT_" prefix and no size suffix, e.g. "FLAT_<config>".
                returnValue = FindGeometry("FLAT_" + config);
            }

            // Return
            return returnValue;
        }

        #endregion
        #endregion
    }
}
