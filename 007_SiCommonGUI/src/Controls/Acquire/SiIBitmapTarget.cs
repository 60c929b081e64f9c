/*
 * Internal contract for an object holding a BitmapSource, exposing its Dispatcher next to the
 * current Bitmap and a setter.
 */
namespace SiCommonGUI.Controls.Acquire;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

internal interface SiIBitmapTarget
{
    Dispatcher Dispatcher { get; }
    
    BitmapSource Bitmap { get; }
    
    void SetBitmap(BitmapSource bitmap);
}
