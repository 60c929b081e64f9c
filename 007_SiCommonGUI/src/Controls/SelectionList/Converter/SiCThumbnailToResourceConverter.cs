/*
 * Renders a thumbnail tile. The Brush target wraps, in a new ImageBrush, a bitmap cloned from the
 * core bitmap found by the item's GUID. The string target, chosen by the parameter, gives an
 * automation id, the thumbnail number or its time. Other targets, including ImageSource, and every
 * failed lookup return DependencyProperty.UnsetValue.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCThumbnailToResourceConverter : SiCTileResourceConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return DependencyProperty.UnsetValue;

            if (!(value is SiCSelectionListItemAutoModel item)) return DependencyProperty.UnsetValue;

            if (targetType == typeof(Brush))
            {
                // A fresh brush is made on each call and filled only when GetImageBrushFromGuid
                // returns a bitmap; otherwise it is dropped and UnsetValue returned.
                ImageBrush imageBrush = new ImageBrush();
                BitmapSource bitmap;

                string strBitmapGuid = item.GetProperty("GUID") as string;

                if (!string.IsNullOrEmpty(strBitmapGuid))
                {
                    bitmap = GetImageBrushFromGuid(strBitmapGuid);
                    if (bitmap != null)
                    {
                        imageBrush.ImageSource = bitmap;
                        if (imageBrush != null)
                            return imageBrush;
                    }
                }
            }
            else if (targetType == typeof(string))
            {
                if (parameter != null)
                {
                    if (parameter.Equals("AutomationID"))
                    {
                        // A non-string ThumbnailNumber gives null here, so the id becomes just
                        // "Thumbnail_"; a number stored as "7" gives "Thumbnail_7".
                        string key = item.GetProperty("ThumbnailNumber") as string;
                        return string.Format("{0}{1}", "Thumbnail_", key);
                    }
                    else if (parameter.Equals("Number"))
                    {
                        // Unlike the automation id, any number type is shown here through
                        // ToString.
                        object number = item.GetProperty("ThumbnailNumber");
                        if (number != null)
                        {
                            return number.ToString();
                        }
                    }
                    else if (parameter.Equals("Time"))
                    {
                        object time = item.GetProperty("ThumbnailTime");
                        if (time != null)
                        {
                            return time.ToString();
                        }
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Getting the bitmap source from the core bitmap with the given GUID
        /// </summary>
        private static BitmapSource GetImageBrushFromGuid(string BitmapGuid)
        {

            // A GUID that IsIgnore reports skips the lookup and returns null.
            if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(BitmapGuid))
            {
                try
                {
                    SiCAPIResourceManager rm = SiCAPIResourceManager.Instance;
                    // A zero handle means no bitmap was cloned, and null is returned.
                    System.IntPtr hBitmap = rm.CloneCoreBitmap(BitmapGuid);
                    if (hBitmap != System.IntPtr.Zero)
                    {
                        BitmapSource imgSource = SiCAPIResourceManager.Instance.CreateBitmapSource(hBitmap);
                        // The cloned handle is passed to DeleteObject only after
                        // CreateBitmapSource has built the source from it.
                        SiCWin32Helper.DeleteObject(hBitmap);
                        return imgSource;
                    }
                }
                catch (Exception) { }
            }

            // An exception from the resource manager is swallowed and, like an ignored GUID or a
            // zero handle, ends here with null.
            return null;
        }
    }
}
