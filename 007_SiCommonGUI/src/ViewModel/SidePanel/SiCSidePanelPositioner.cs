using System;
using System.Windows;
using VelleVan.Consts;
using FenraNo.Helpers;
using SiEffects;

namespace SiCommonGUI.ViewModel.SidePanel
{

    /// <summary>
    /// <para>This class is used to determine the default location of a side panel (especially after a reset).</para>
    /// <para>It can be extended on certain things like <see cref="ShouldBeLeftAlignedByDefault"/> to position particular locations at a certain position.</para>
    /// <para/>
    /// <para>Without redefining it, the position of a side panel will be as follow:</para>
    /// <para>By default, the panel is docked on the right of the screen.</para>
    /// <para>Vertically, the panel will be centered on the screen with the maximized height available.</para>
    /// <para/>
    /// </summary>
    public class SiCSidePanelPositioner
    {
        public SiESelectionTarget SelectionTarget { get; set; }
        protected SiSSidePanelOptions Options { get; private set; }

        public SiCSidePanelPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget)
        {
            Options = options;
            SelectionTarget = selectionTarget;
        }

        /// <summary>
        /// Important: Don't use this method directly when defining <see cref="SiCSidePanelViewModel.IsOpen"/> of a new object
        /// but use <see cref="GetIsOpen"/> instead.
        /// </summary>
        public virtual bool GetDefaultIsOpen()
        {
            return false;
        }

        /// <summary>
        /// Important: Don't use this method directly when defining <see cref="SiCSidePanelViewModel.DockingState"/> of a new object
        /// but use <see cref="GetDockingState"/> instead.
        /// </summary>
        public virtual SiESidePanelDockingState GetDefaultDockingState()
        {
            // Docked right unless the options name a docking state; a left-aligned override wins
            // over both.
            var result = SiESidePanelDockingState.DockedRight;
            // SiESidePanelDockingState.Undefined cannot be set from the configuration file, thus, it can be seen as an undefined value.
            if (Options.m_eDefaultDockingState != SiESidePanelDockingState.Undefined)
            {
                result = Options.m_eDefaultDockingState;
            }

            if (ShouldBeLeftAlignedByDefault())
            {
                result = SiESidePanelDockingState.DockedLeft;
            }

            return result;
        }

        /// <summary>
        /// Important: Don't use this method directly when defining <see cref="SiCSidePanelViewModel.FloatingRect"/> of a new object
        /// but use <see cref="GetFloatingLocation"/> instead.
        /// </summary>
        public virtual int? GetDefaultFloatingLocationX()
        {
            int? result = default;
            // A negative configured X means no default, so the result stays null and the caller
            // falls back to its own placement.
            if (Options.m_iDefaultFloatingPositionX >= 0)
            {
                // DefaultFloatingPositionX coordinates are relative to the main window.
                // Thus, they need to be converted to absolute coordinates (relative to the desktop).
                result = ConvertMainWindowCoordToScreenCoord(Options.m_iDefaultFloatingPositionX, isX: true);
            }

            // A left-aligned panel ignores the configured X and sits 40 units from the main
            // window's left edge.
            if (ShouldBeLeftAlignedByDefault())
            {
                result = ConvertMainWindowCoordToScreenCoord(40, isX: true);
            }

            return result;
        }

        /// <summary>
        /// Important: Don't use this method directly when defining <see cref="SiCSidePanelViewModel.FloatingRect"/> of a new object
        /// but use <see cref="GetFloatingLocation"/> instead.
        /// </summary>
        public virtual int? GetDefaultFloatingLocationY(int lowerExtraOffset = 45)
        {
            int? result = default;
            // A negative configured Y leaves the result null, like X.
            if (Options.m_iDefaultFloatingPositionY >= 0)
            {
                // DefaultFloatingPositionY coordinates are relative to the main window.
                result = ConvertMainWindowCoordToScreenCoord(Options.m_iDefaultFloatingPositionY, isX: false);
            }

            if (ShouldBeLeftAlignedByDefault())
            {
                var sidePanelHeight = GetSidePanelHeightForVerticalCentering();

                // Without an application or main window there is nothing to centre on, so the
                // configured Y (or null) is kept.
                if (Application.Current != null && Application.Current.MainWindow != null)
                {
                    // The vertical position will be in the middle of the screen.
                    var mainWindowRect = SiCWin32Helper.GetWindowRect(Application.Current.MainWindow);
                    // The Win32 rect is in physical pixels; dividing by the system DPI factor
                    // brings it into the same units as the converted coordinates.
                    var mainWindowHeightDpiAware = mainWindowRect.Height / SiCEffectsHelper.SystemDpiFactors.Y;
                    var mainWindowDpiAwareTopCoord = mainWindowRect.Top / SiCEffectsHelper.SystemDpiFactors.Y;
                    // Example: top 0, height 1080 at factor 1, panel 300, offset 45 gives 0 +
                    // (1080 - 300) / 2 - 45 = 345.
                    result = Convert.ToInt32(mainWindowDpiAwareTopCoord + ((mainWindowHeightDpiAware - sidePanelHeight) / 2)) - lowerExtraOffset;
                }
            }
            return result;
        }

        public virtual System.Windows.Size? GetDefaultFloatingSize()
        {
            System.Windows.Size? result = default;
            // Only the restorations selection gets a fixed floating size; every other target
            // returns null.
            if(SelectionTarget == SiESelectionTarget.SelectionRestorations)
            {
                result = new System.Windows.Size(420, 722);
            }
            return result;
        }

        public virtual SizeToContent GetDefaultSizeToContent()
        {
            var result = SizeToContent.WidthAndHeight;
            // Manual sizing keeps the fixed 420 x 722 size from being overridden by content
            // measurement.
            if (SelectionTarget == SiESelectionTarget.SelectionRestorations)
            {
                result = SizeToContent.Manual;
            }
            return result;
        }

        /// <summary>
        /// For main window coordinate, (0,0) is the top left of the main window.
        /// For screen coordinate, (0,0) is the top left of the screen but also depends on the position of your main window which is maximized on a particuler screen.
        /// </summary>
        /// <param name="mainWindowCoord">main window coordinate to convert relative to screen coordinate</param>
        /// <param name="isX">true : x is horizontal / false : x is vertical</param>
        /// <returns>value to apply to the screen coordinate</returns>
        public static int ConvertMainWindowCoordToScreenCoord(int mainWindowCoord, bool isX)
        {
            // Before a main window exists the value is returned unconverted, treated as already in
            // screen units.
            if (Application.Current is null || Application.Current.MainWindow is null)
            {
                return mainWindowCoord;
            }

            // Only one axis is converted, so the other component stays 0 and only the requested
            // axis is read back.
            var pointInMainWindow = new Point(0, 0);
            if (isX)
            {
                pointInMainWindow.X = mainWindowCoord;
            }
            else
            {
                pointInMainWindow.Y = mainWindowCoord;
            }
            // PointToScreen gives physical pixels that include the main window's position, so a
            // maximized window on a second screen shifts the result.
            var pointInScreen = Application.Current.MainWindow.PointToScreen(pointInMainWindow);
            // Both axes are divided because the X and Y DPI factors may differ; only the requested
            // one is used.
            pointInScreen.X = pointInScreen.X / SiCEffectsHelper.SystemDpiFactors.X;
            pointInScreen.Y = pointInScreen.Y / SiCEffectsHelper.SystemDpiFactors.Y;

            int value;
            if (isX)
            {
                value = Convert.ToInt32(pointInScreen.X);
            }
            else
            {
                value = Convert.ToInt32(pointInScreen.Y);
            }

            return value;
        }

        /// <summary>
        /// Subclasses return true to dock left and to replace both configured floating coordinates.
        /// </summary>
        protected virtual bool ShouldBeLeftAlignedByDefault()
        {
            return false;
        }

        /// <summary>
        /// Assumed panel height used only for vertical centering of left-aligned panels, not the
        /// actual rendered height.
        /// </summary>
        protected virtual int GetSidePanelHeightForVerticalCentering()
        {
            return 300;
        }
        public virtual int GetDefaultMaxHeight()
        {
            return 800;
        }
    }
}
