/*
 * Renders a SiCConfigPluginInfoViewModel as a plugin tile: its icon, text fields, optional-section
 * visibility and check states, chosen by target type and converter parameter. The icon comes from
 * IconGUID. A non-empty GUID is first passed to SiCGuidToImageBrushHelper and then used as a
 * resource key; an empty GUID gives the default "IDI_Plugin80". Text fields go through
 * SiSStringTemplates.IsIgnore, and a flagged value becomes an empty string. Visibility,
 * Nullable<bool> and Boolean targets read the view model's flags directly. Cases that match no
 * branch return DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCConfigPluginInfoViewModelToResourceConverter : SiCViewModelTileResourceConverterBase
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

            // Retrieve resource for xlator data type
            if (targetType == typeof(System.Windows.Media.Brush))
            {
                // A fresh ImageBrush is built on each call. It is only returned when the helper
                // produces a bitmap to put in it.
                ImageBrush brush = new System.Windows.Media.ImageBrush();

                // An empty GUID selects the default plugin icon. A non-empty one is given to the
                // helper first and used as a resource name second.
                string GUID = item.IconGUID;
                if (GUID.Length > 0)
                {
                    BitmapSource bitmapSource;
                    // The helper's result is taken as a BitmapSource and becomes the new brush's
                    // ImageSource.
                    if ((bitmapSource = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(GUID)) != null)
                    {
                        brush.ImageSource = bitmapSource;

                        if (brush != null)
                        {
                            return brush;
                        }
                    }
                    else
                    {
                        // When the helper yields nothing, the GUID string itself is the resource
                        // key for FindImageBrush.
                        return FindImageBrush(GUID);
                    }
                }
                else
                {
                    // This default icon is used only when the GUID is empty, not when a non-empty
                    // GUID fails to resolve.
                    return FindImageBrush("IDI_Plugin80");
                }
            }
            else if (targetType == typeof(System.String))
            {
                // A null parameter and "Title" both give the plugin name. Each text field follows
                // the same pattern: the value is returned unless IsIgnore flags it, in which case
                // an empty string is returned.
                if (parameter == null || parameter.Equals("Title"))
                {
                    string title = item.PluginName;
                    if (!SiSStringTemplates.IsIgnore(title))
                    {
                        returnValue = title;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else if (parameter.Equals("AutomationID"))
                {
                    // The automation ID skips the IsIgnore check. It replaces only a null name
                    // with an empty string and returns any other name unchanged.
                    returnValue = item.PluginName ?? String.Empty;
                }
                else if (parameter.Equals("Version"))
                {
                    string version = item.Version;
                    if (!SiSStringTemplates.IsIgnore(version))
                    {
                        returnValue = version;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else if (parameter.Equals("Licence"))
                {
                    string licence = item.Licence;
                    if (!SiSStringTemplates.IsIgnore(licence))
                    {
                        returnValue = licence;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else if (parameter.Equals("Description"))
                {
                    string desc = item.Description;
                    if (!SiSStringTemplates.IsIgnore(desc))
                    {
                        returnValue = desc;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else if (parameter.Equals("Link"))
                {
                    string link = item.Link;
                    if (!SiSStringTemplates.IsIgnore(link))
                    {
                        returnValue = link;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
            }
            else if (targetType == typeof(System.Windows.Visibility))
            {
                // A null or unknown parameter falls through every test and returns UnsetValue
                // rather than a visibility.
                if (parameter != null)
                {
                    if (parameter.Equals("LinkAvailable"))
                    {
                        string link = item.Link;
                        // When IsIgnore flags the link, neither inner branch runs and the result
                        // is UnsetValue; a link that passes is Visible only when it is non-empty.
                        if (!SiSStringTemplates.IsIgnore(link))
                        {
                            if (link.Length > 0 && !SiSStringTemplates.IsIgnore(link))
                            {
                                return System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                return System.Windows.Visibility.Collapsed;
                            }
                        }
                    }
                    else if (parameter.Equals("IsDownloadAvailable"))
                    {
                        // IsDownload alone drives this element, whatever the install state.
                        bool isDownload = item.IsDownload;
                        if (isDownload)
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("LicenseAvailable"))
                    {
                        string licence = item.Licence;
                        // Visible only when the licence is not flagged by IsIgnore and has at
                        // least one character.
                        if (!SiSStringTemplates.IsIgnore(licence) && licence.Length > 0)
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("VersionAvailable"))
                    {
                        string version = item.Version;
                        // Same rule as the licence: not flagged by IsIgnore and non-empty.
                        if (!SiSStringTemplates.IsIgnore(version) && version.Length > 0)
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("IsUpdate"))
                    {
                        // Both flags are needed, e.g. IsDownload true with IsInstalled false stays
                        // Collapsed, and only true with true shows the update element.
                        bool isDownload = item.IsDownload;
                        bool isInstalled = item.IsInstalled;
                        if (isDownload && isInstalled)
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                    }
                    else if (parameter.Equals("IsInstalled"))
                    {
                        bool isInstalled = item.IsInstalled;
                        if (isInstalled)
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                    }
                }
            }
            else if (targetType == typeof(System.Nullable<bool>))
            {
                // Nullable<bool> targets receive the raw IsDownload or IsActive flag; any other
                // parameter returns UnsetValue.
                if (parameter.Equals("IsDownloadAvailable"))
                {
                    return item.IsDownload;
                }
                else if (parameter.Equals("IsActivated"))
                {
                    return item.IsActive;
                }
            }
            else if (targetType == typeof(System.Boolean))
            {
                // Plain Boolean targets read IsInstalled or IsLink; other parameters return
                // UnsetValue.
                if (parameter.Equals("IsInstalled"))
                {
                    return item.IsInstalled;
                }
                else if (parameter.Equals("IsLink"))
                {
                    return item.IsLink;
                }
            }

            // Return
            return returnValue;
        }

        #endregion
        #endregion
    }
}
