/*
 * Resolves a preview image for a blank or stack block view model from its PreviewGUID. Convert
 * reads the GUID and passes it to SetBrushFromGUID. That method builds an ImageBrush from a bitmap
 * cloned by the SiCAPIResourceManager singleton, and Convert returns the brush's ImageSource.
 * Every failure path ends in DependencyProperty.UnsetValue.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

using VelleVan;

using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCGUIDToImageConverterExtension : MarkupExtension, IValueConverter 
    {

        public SiCGUIDToImageConverterExtension( )
        {

        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            object result = DependencyProperty.UnsetValue;

            if (value == null) {
                return result;
            }

            string guid = string.Empty;

            // Only these two view model types supply a GUID; any other value leaves guid empty, so
            // the result stays UnsetValue.
            if (value is SiCCAMBlankInfoViewModel) {
                guid = ((SiCCAMBlankInfoViewModel)value).PreviewGUID;

            } else if (value is SiCStackBlockInfoViewModel) {
                guid = ((SiCStackBlockInfoViewModel)value).PreviewGUID;

            }

            if (!string.IsNullOrEmpty(guid)) {
                ImageBrush brush = SetBrushFromGUID(guid);
                if (brush != null) {
                    return brush.ImageSource;
                }
            } 

            
            return result;

        }

        /// <summary>
        /// Returns null rather than throwing: a zero handle from CloneCoreBitmap gives null, and
        /// any exception caught by the outer catch also gives null.
        /// </summary>
        public ImageBrush SetBrushFromGUID(string guid) 
        {
            try {
                var iCamApiResManager = SiCAPIResourceManager.Instance;
                var ptr = iCamApiResManager.CloneCoreBitmap(guid);

                if (ptr != IntPtr.Zero) {
                    ImageBrush brush = null;
                    try {
                        brush = new ImageBrush(iCamApiResManager.CreateBitmapSource(ptr));
                    } catch (Exception) {

                    }
                    if (brush.ImageSource != null) {
                        // The cloned handle goes to SiCWin32Helper.DeleteObject only after
                        // CreateBitmapSource has produced an image source from it.
                        SiCWin32Helper.DeleteObject(ptr);
                        return brush;
                    }
                }

            } catch (Exception) {

            }
            
            return null;
        }
        
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            object result = DependencyProperty.UnsetValue;
            return result;
        }
    }
}
