using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SiCommonGUI.Controls.Acquire;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// One frame of the thumbnail stack of a dock image: shows a thumbnail image and its pennant.
    /// </summary>
    public class SiCDockImageFrameControl : Control
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(SiCDockImageFrameControl));

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Shows the thumbnail, or clears the frame for null. The pennant state name is the
        /// visual state the frame goes to; Ignore keeps the current one.
        /// </summary>
        internal void SetThumbImage(SiCDockBarThumbnailInformation thumb)
        {
            Image = thumb?.Image?.ImageSource;
            SiEPennantStates pennantState = thumb == null ? SiEPennantStates.NoPennant : thumb.PennantState;
            if (pennantState != SiEPennantStates.Ignore)
            {
                VisualStateManager.GoToState(this, pennantState.ToString(), false);
            }
        }
    }
}
