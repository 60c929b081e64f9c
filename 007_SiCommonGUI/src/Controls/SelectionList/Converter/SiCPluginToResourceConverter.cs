/*
 * Drives the plugin tile by turning a selection-list item describing a plugin into its icon, text
 * fields, visibility flags and check states. The converter parameter chooses which field a binding
 * wants. Brush targets use a bitmap fetched by the item's "IconGUID" through
 * SiCAPIResourceManager, or the generic plugin icon when the GUID is empty. String, Visibility,
 * bool and bool? targets each branch on parameter names such as "Version", "LinkAvailable" or
 * "IsInstalled". Every case that finds nothing to return ends at DependencyProperty.UnsetValue.
 */
using System;
using System.Diagnostics;
using FenraNo.Manager;
using PInvoke;
using SiCommonGUI.Helpers;
using FenraNo.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VelleVan.Consts;
using Si.GUI.Types;
using VelleVan;
using System.Drawing.Imaging;
using System.Windows;
using si.GuiModel.Types;
using FenraNo.Controls.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCPluginToResourceConverter : SiCTileResourceConverterBase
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

            // On the Brush path a non-empty GUID tries the core bitmap and an empty GUID uses the
            // generic plugin icon. When the bitmap cannot be loaded, no brush is returned and
            // execution reaches the final UnsetValue.
            if (targetType == typeof(Brush))
            {
                    // The brush is created up front, but it only receives an image, and is only
                    // returned, once the bitmap lookup succeeds.
                    ImageBrush retValTemp = new ImageBrush();

                    String guid = Item.GetProperty("IconGUID") as String;
                    // The item must supply IconGUID as a string; an empty string selects the
                    // generic plugin icon.
                    if (guid.Length > 0)
                    {
                        BitmapSource retVal;

                        // GetImageBrushFromGuid returns null for ignored GUIDs and failed loads,
                        // so only a real bitmap is wrapped in the brush.
                        if ((retVal = (GetImageBrushFromGuid(guid))) != null)
                        {
                            retValTemp.ImageSource = retVal;
                            if (retValTemp != null)
                            {
                                return retValTemp;
                            }

                        }
                    }
                    else
                    {
                        return FindImageBrush("IDI_Plugin80");
                    }
            }
            else if (targetType == typeof(String))
            {
                // A missing parameter is treated as "Title", so a plain binding shows the plugin
                // name. Parameters that match none of the names below fall out of the String
                // branch to UnsetValue.
                if (parameter == null || parameter.Equals("Title"))
                {
                    String temp = Item.GetProperty("PluginName") as String;
                    // SiSStringTemplates.IsIgnore marks values the tile must not show, and these
                    // become an empty string rather than the stored text. The same rule applies to
                    // Version, Licence, Description and Link below.
                    if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp))
                    {
                        return temp;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (parameter.Equals("AutomationID"))
                {
                    // Unlike the title, the automation ID is not filtered through IsIgnore; only a
                    // null or non-string name becomes empty.
                    return Item.GetProperty("PluginName") as String ?? string.Empty;
                }
                else if (parameter.Equals("Version"))
                {
                    String temp = Item.GetProperty("Version") as String;
                    if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp))
                    {
                        return temp;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (parameter.Equals("Licence"))
                {
                    // The parameter is spelled "Licence" here and "LicenseAvailable" in the
                    // Visibility branch, so bindings must use each spelling as written.
                    String temp = Item.GetProperty("Licence") as String;
                    if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp))
                    {
                        return temp;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (parameter.Equals("Description"))
                {
                    String temp = Item.GetProperty("Description") as String;
                    if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp))
                    {
                        return temp;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (parameter.Equals("Link"))
                {
                    String temp = Item.GetProperty("Link") as String;
                    if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp))
                    {
                        return temp;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            else if (targetType == typeof(Visibility))
            {
                // On the Visibility path, a null parameter, an unknown parameter or a link
                // rejected by IsIgnore returns UnsetValue instead of Collapsed.
                if (parameter != null)
                {
                    if (parameter.Equals("LinkAvailable"))
                    {
                        String temp = Item.GetProperty("Link") as String;
                        if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp))
                        {
                            // Visible needs a non-empty link that IsIgnore does not reject; an
                            // empty link collapses the element.
                            if (temp.Length > 0 && !(VelleVan.Consts.SiSStringTemplates.IsIgnore(temp)))
                            {
                                return Visibility.Visible;
                            }
                            else
                            {
                                return Visibility.Collapsed;
                            }
                        }
                    }
                    else if (parameter.Equals("IsDownloadAvailable"))
                    {
                        // The download and install flags are unboxed directly, so the item must
                        // hold them as bool values.
                        bool bIsDownload = (bool)Item.GetProperty("BIsDownload");
                        if (bIsDownload)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("LicenseAvailable"))
                    {
                        String temp = Item.GetProperty("Licence") as String;
                        // IsIgnore is checked before Length, and the license row shows only when
                        // the text is both accepted and non-empty.
                        if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp) && temp.Length > 0)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("VersionAvailable"))
                    {
                        String temp = Item.GetProperty("Version") as String;
                        if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(temp) && temp.Length > 0)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("IsUpdate"))
                    {
                        // IsUpdate is visible only when a download is available and the plugin is
                        // already installed; for example, downloadable but not installed gives
                        // Collapsed.
                        bool bIsDownload = (bool)Item.GetProperty("BIsDownload");
                        bool bIsInstalled = (bool)Item.GetProperty("BIsInstalled");
                        if (bIsDownload && bIsInstalled)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("IsInstalled"))
                    {
                        bool bIsInstalled = (bool)Item.GetProperty("BIsInstalled");
                        if (bIsInstalled)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
            }
            else if (targetType == typeof(Nullable<bool>))
            {
                // For bool? targets, such as a ToggleButton IsChecked binding, the parameter must
                // be non-null and picks either the download flag or the active flag.
                if (parameter.Equals("IsDownloadAvailable"))
                {
                    return (bool)Item.GetProperty("BIsDownload");
                }
                else if (parameter.Equals("IsActivated"))
                {
                    return (bool)Item.GetProperty("BIsActive");
                }
            }
            else if (targetType == typeof(bool))
            {
                // Plain bool targets return the installed flag or the link flag; other parameters
                // fall through to UnsetValue.
                if (parameter.Equals("IsInstalled"))
                {
                    return (bool)Item.GetProperty("BIsInstalled");
                }
                else if (parameter.Equals("IsLink"))
                {
                    return (bool)Item.GetProperty("BIsLink");
                }
            }
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Returns null when the GUID is rejected by IsIgnore, the handle is zero, or loading
        /// throws; otherwise the bitmap is converted before its GDI handle is deleted.
        /// </summary>
        private static BitmapSource GetImageBrushFromGuid(String BitmapGuid)
        {
            if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(BitmapGuid))
            {
                try
                {
                    VelleVan.SiCAPIResourceManager appResources = VelleVan.SiCAPIResourceManager.Instance;
                    // The returned GDI bitmap handle is freed by this method, and IntPtr.Zero is
                    // treated as no bitmap for the GUID.
                    IntPtr BitmapHandle = appResources.CloneCoreBitmap(BitmapGuid);

                    if (BitmapHandle != IntPtr.Zero)
                    {
                        // The BitmapSource is built before DeleteObject runs, because deleting
                        // first would leave a freed handle to convert.
                        BitmapSource retVal = SiCAPIResourceManager.Instance.CreateBitmapSource(BitmapHandle);
                        SiCWin32Helper.DeleteObject(BitmapHandle);
                        return retVal;
                    }
                }
                catch (Exception e)
                {
                    // Failures are written to debug output only and the caller gets null, which
                    // leaves the brush branch without an image.
                    System.Diagnostics.Debug.WriteLine("Exception in SIC_GUI Application.GetImageBrushFromGuid: " + e.Message);
                }
            }
            return null;
        }
    }
}
