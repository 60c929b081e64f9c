/*
 * Supplies the secondary status badge and tooltip for a plugin tile from the
 * SiCConfigPluginInfoViewModel's UseState. Brush and ImageSource targets get a red exclamation
 * image for InfoRedirectUpdate and ErrorUpdate, an OK image for Activation, and null for every
 * other state. Visibility targets always get Collapsed. Object targets receive the tooltip text
 * when it is neither null nor empty. A null value, another view-model type or any other target
 * type returns DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;

using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigPluginInfoViewModelToAdditionalResourceConverter : SiCViewModelTileResourceConverterBase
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
            SiCConfigPluginInfoViewModel item = value as SiCConfigPluginInfoViewModel;
            if (item == null) return returnValue;

            // Look up data
            SiENotifications state = item.UseState;

            // Retrieve resource for xlator data type
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                // Starts as null, not UnsetValue. States without a badge therefore return null,
                // which sets no image, instead of triggering the binding's fallback value.
                System.Windows.Media.ImageBrush imgBrush = null;
                switch (state)
                {
                    // Both update-related states share the red exclamation badge.
                    case SiENotifications.InfoRedirectUpdate:
                    case SiENotifications.ErrorUpdate:
                        imgBrush = FindImageBrush("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiENotifications.Activation:
                        imgBrush = FindImageBrush("IDI_Addon_OK80");
                        break;
                    // InformationOnly and the default case leave imgBrush null.
                    case SiENotifications.InformationOnly:
                        break;
                    default:
                        break;
                }
                returnValue = imgBrush;
            }
            else if (targetType == typeof(System.Windows.Media.ImageSource))
            {
                // Same state-to-key mapping as the Brush branch, resolved through FindImageSource;
                // both switches must list the same keys.
                System.Windows.Media.ImageSource imgSource = null;
                switch (state)
                {
                    case SiENotifications.InfoRedirectUpdate:
                    case SiENotifications.ErrorUpdate:
                        imgSource = FindImageSource("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiENotifications.Activation:
                        imgSource = FindImageSource("IDI_Addon_OK80");
                        break;
                    case SiENotifications.InformationOnly:
                        break;
                    default:
                        break;
                }
                returnValue = imgSource;
            }
            else if (targetType == typeof(System.Windows.Visibility))
            {
                // The view model is not read here, so every element bound through this branch
                // stays collapsed.
                returnValue = System.Windows.Visibility.Collapsed;
            }
            else if (targetType == typeof(System.Object))
            {
                // A null or empty tooltip leaves UnsetValue, so the binding's fallback applies
                // instead of an empty string.
                String str = item.ToolTipText;
                if (str != null && str.ToString() != String.Empty)
                {
                    returnValue = str;
                }
            }
            // Return
            return returnValue;
        }

        #endregion
        #endregion
    }
}
