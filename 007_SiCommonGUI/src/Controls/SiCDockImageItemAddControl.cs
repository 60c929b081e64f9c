/*
 * Acts as a dock tile that opens or toggles the add-area view of the main window's bottom
 * thumbnail bar. The constructor fills the icon and label from application resources. A
 * left-button release resolves the main window, takes its bottom extension and, depending on the
 * current window transformation, sets the thumbnail bar's active view option.
 */
using System.Windows;
using System.Windows.Input;

using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls
{
    public class SiCDockImageItemAddControl : SiCDockImageItemControl
    {
        private SiCCommonMainWindow _commonMainWindow;

        /// <summary>
        /// Refuses every drag payload, so nothing can be dropped onto this tile.
        /// </summary>
        public override bool CanDrop(object dragData)
        {
            return false;
        }

        public SiCDockImageItemAddControl()
        {
            this.InitializeComponent();

            // TryFindResource returns null when a key is absent, so a missing resource leaves the
            // default icon or text in place; one brush fills both icon layers.
            var iconBrush = Application.Current.TryFindResource("IDI_AddAcqField45") as System.Windows.Media.Brush;
            if (iconBrush != null)
            {
                IconBehind.Fill = iconBrush;
                IconForemost.Fill = iconBrush;
            }

            if (Application.Current.TryFindResource("IDS_AddAcqAreaButton") is string textBlockText)
            {
                textBlock.Text = textBlockText;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;

            if (ValidateCommonMainWindow())
            {
                SiCBackgroundExtensionBottom acquisitionCommand = this._commonMainWindow.BackgroundExtensionBottomInstance;
                if (acquisitionCommand != null)
                {
                    SiEThumbnailBarViewOptions acquisitionOption;

                    // When the bottom layout is already active, a click toggles: AddArea becomes
                    // None, and any other option becomes AddArea. From any other layout, the
                    // window switches to bottom first and AddArea is always chosen.
                    if (SiCUITransformationManager.Instance.GetActiveTransformation() == SiCUITransformationManager.SiEWindowTransformation.Bottom)
                    {
                        if (acquisitionCommand.ThumbnailContainer.ActiveViewOption != SiEThumbnailBarViewOptions.AddArea)
                        {
                            acquisitionOption = SiEThumbnailBarViewOptions.AddArea;
                        }
                        else
                        {
                            acquisitionOption = SiEThumbnailBarViewOptions.None;
                        }
                    }
                    else
                    {
                        SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.Bottom);
                        acquisitionOption = SiEThumbnailBarViewOptions.AddArea;
                    }

                    acquisitionCommand.ThumbnailContainer.ActiveViewOption = acquisitionOption;
                }
            }
        }

        /// <summary>
        /// Caches the main window after the first successful lookup so later clicks skip it; while
        /// no main window exists it returns false and the click does nothing.
        /// </summary>
        private bool ValidateCommonMainWindow()
        {
            if (this._commonMainWindow != null)
            {
                return true;
            }

            this._commonMainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;

            if (this._commonMainWindow != null)
            {
                return true;
            }

            return false;
        }
    }
}
