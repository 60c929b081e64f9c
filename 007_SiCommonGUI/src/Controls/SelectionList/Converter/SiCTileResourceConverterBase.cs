/*
 * Serves as the base of the selection-list tile converters, exposing itself both as a XAML markup
 * extension and as a WPF value converter. Subclasses override Convert and call FindImageBrush or
 * FindImageSource with keys they build. Both lookups ask SiCResourceHelper first and fall back to
 * a placeholder application resource. ConvertBack is unsupported, so these converters work one way
 * only.
 */
using System;
using System.Windows.Data;
using System.Diagnostics;
using FenraNo.Manager;
using PInvoke;
using SiCommonGUI.Helpers;
using FenraNo.Controls;
using System.Windows.Media;
using System.Drawing.Imaging;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCTileResourceConverterBase : System.Windows.Markup.MarkupExtension, SiIItemAutoModelToResourceConverter, IValueConverter, SiIItemAutoModelToAdditionalResourceConverter
    {
        /// <summary>
        /// Returning the instance lets XAML use a converter inline as a markup extension, without
        /// declaring it as a resource first.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// The base conversion throws NotSupportedException, so a subclass that does not override
        /// it fails on its first binding update.
        /// </summary>
        public virtual object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        public virtual object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns the brush SiCResourceHelper finds, otherwise the application's "IDI_DummyIcon45"
        /// brush; the result is null only when that resource is missing too or is not an
        /// ImageBrush.
        /// </summary>
        protected ImageBrush FindImageBrush(string resName)
        {
            ImageBrush retVal = SiCResourceHelper.FindImageBrush(resName);
            
            if (retVal != null)
            {
                return retVal;
            }
            else
            {
                return System.Windows.Application.Current.TryFindResource("IDI_DummyIcon45") as System.Windows.Media.ImageBrush;
            }
        }

        /// <summary>
        /// Null when the application has no Geometry resource of that key.
        /// </summary>
        protected Geometry FindGeometry(string resName)
        {
            return System.Windows.Application.Current.TryFindResource(resName) as Geometry;
        }

        /// <summary>
        /// Uses the same fallback as FindImageBrush, but the placeholder key is
        /// "IDI_ImageSourceDummyIcon45" and any ImageSource type is accepted.
        /// </summary>
        protected ImageSource FindImageSource(string resName)
        {
            ImageSource retVal = SiCResourceHelper.FindImageSource(resName);
            if (retVal != null)
            {
                return retVal;
            }
            else
            {
                return System.Windows.Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45") as System.Windows.Media.ImageSource;
            }
        }

        /// <summary>
        /// Builds an ImageBrush from a core bitmap identified by guid. It returns null when no
        /// handle comes back or any step throws, and it deletes the GDI handle once the brush holds
        /// the converted image.
        /// </summary>
        public ImageBrush SetBrushFromGUID(string guid)
        {
            try
            {
                VelleVan.SiCAPIResourceManager appResources = VelleVan.SiCAPIResourceManager.Instance;
                IntPtr BitmapHandle = appResources.CloneCoreBitmap(guid);

                if (BitmapHandle != IntPtr.Zero)
                {
                    ImageBrush retArrowBrush = null;

                    try
                    {
                        retArrowBrush = new ImageBrush(appResources.CreateBitmapSource(BitmapHandle));
                    }
                    catch (Exception)
                    {

                    }

                    if (retArrowBrush.ImageSource != null)
                    {
                        SiCWin32Helper.DeleteObject(BitmapHandle);
                        return retArrowBrush;
                    }

                }
            }
            catch (Exception e)
            {
                // Errors are reported to debug output only; callers see just the null result.
                System.Diagnostics.Debug.WriteLine("[SiCTileResourceConverterBase:SetBrushFromGUID] " + e.ToString());
            }

            return null;

        }
    }
}
