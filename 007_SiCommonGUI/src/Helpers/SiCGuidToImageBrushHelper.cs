using System;
using System.Windows;
using System.Windows.Media.Imaging;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// A helper class which reads a bitmap from the resource manager with a guid
    /// </summary>
    public static class SiCGuidToImageBrushHelper
    {
        /// <summary>
        /// Return a BitmapSource (used f.i. as a ImageBrush.ImageSource) with the bitmap guid
        /// </summary>
        /// <param name="BitmapGuid">The guid for the bitmap (defined in line)</param>
        /// <returns>The BitmapSource which could be null</returns>
        public static BitmapSource GetImageBrushFromGuid(string BitmapGuid)
        {
            // Only try to load if the bitmap guid is not null, not empty or not SiSStringTemplates.Ignore
            if (!(string.IsNullOrEmpty(BitmapGuid) || SiSStringTemplates.IsIgnore(BitmapGuid)))
            {
                // Try to get the Bitmap but only if none of the arguments were empty
                try
                {
                    SiCAPIResourceManager resourceManager = SiCAPIResourceManager.Instance;
                    // The resource manager hands out a cloned bitmap handle that this method must
                    // release.
                    IntPtr intPtr = resourceManager.CloneCoreBitmap(BitmapGuid);

                    if (intPtr != IntPtr.Zero)
                    {
                        // The clone is deleted right after the BitmapSource is built, so each call
                        // frees its own handle.
                        BitmapSource source = SiCAPIResourceManager.Instance.CreateBitmapSource(intPtr);

                        // Delete the cloned core bitmap
                        SiCWin32Helper.DeleteObject(intPtr);

                        return source;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Empty or ignored guids, a zero handle and any exception all give null.
            return null;
        }
    }
}
