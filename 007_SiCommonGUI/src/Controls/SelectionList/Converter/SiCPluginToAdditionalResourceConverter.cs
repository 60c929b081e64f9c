/*
 * Supplies the secondary status overlay for a plugin tile from the SiENotifications value in the
 * item's "UseState" property. Brush and ImageSource targets map the state to a warning badge, an
 * OK badge, or null for states without a badge. Visibility targets are always collapsed, and
 * object targets receive the item's tooltip text. Null or foreign input, and any other target
 * type, give DependencyProperty.UnsetValue.
 */
using System;
using FenraNo.Manager;
using PInvoke;
using SiCommonGUI.Helpers;
using FenraNo.Controls;
using System.Windows.Media;
using VelleVan.Consts;
using Si.GUI.Types;
using VelleVan;
using System.Drawing.Imaging;
using System.Windows;
using si.GuiModel.Types;
using FenraNo.Controls.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCPluginToAdditionalResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            SiCSelectionListItemAutoModel Item = value as SiCSelectionListItemAutoModel;
            if (Item == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // The unboxing cast needs the property to hold a SiENotifications value; null or
            // another type throws.
            SiENotifications added = (SiENotifications)Item.GetProperty("UseState");

            if (targetType == typeof(Brush))
            {
                ImageBrush retVal = null;

                // Warning and install-update both show the red exclamation badge, and installed
                // shows the OK badge. Every other state returns null, so no badge brush is
                // supplied.
                switch (added)
                {
                    case SiENotifications.NOTIFICATION_WARNING:
                    case SiENotifications.NOTIFICATION_INSTALL_UPDATE:
                        retVal = FindImageBrush("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiENotifications.NOTIFICATION_INSTALLED:
                        retVal = FindImageBrush("IDI_Addon_OK80");
                        break;
                    default:
                        break;
                }

                return retVal;
            }

            if (targetType == typeof(ImageSource))
            {
                ImageSource retVal = null;
                
                // For ImageSource targets only install-update maps to the exclamation image; a
                // warning state returns null here.
                switch (added)
                {
                    case SiENotifications.NOTIFICATION_INSTALL_UPDATE:
                        retVal = FindImageSource("IDI_Addon_ExclamnationRed80");
                        break;
                    case SiENotifications.NOTIFICATION_INSTALLED:
                        retVal = FindImageSource("IDI_Addon_OK80");
                        break;
                    default:
                        break;
                }

                return retVal;
            }

            if (targetType == typeof(Visibility))
            {
                return Visibility.Collapsed;
            }

            if (targetType == typeof(object))
            {
                object res = Item.GetProperty("ToolTipText");
                // A null or empty tooltip returns UnsetValue, so the binding keeps its fallback
                // instead of showing an empty tooltip.
                if (res != null && res.ToString() != string.Empty)
                {
                    return res;
                }

                return DependencyProperty.UnsetValue;
            }

            return DependencyProperty.UnsetValue;
        }
    }
}
