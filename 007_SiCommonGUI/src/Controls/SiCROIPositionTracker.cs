using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using SiCommonWPFDirectX;
using VelleVan;
using FenraNo.Controls;
using FenraNo.CustomControls;
using SiCommonGUI.ViewModel.SidePanel;
using System.Windows.Interactivity;
using FenraNo.Behaviors;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Simple data encapsulating a position of a Region of interest
    /// </summary>
    public class SiCROIPosition
    {
        /// <summary>
        /// Creates new Position with two data values
        /// </summary>
        /// <param name="actualPos">the position</param>
        /// <param name="actualSize">the size</param>
        public SiCROIPosition(System.Windows.Point actualPos, Size actualSize)
        {
            // Both values are stored as given; no check keeps the size positive, so callers decide
            // what counts as an empty region.
            Position = actualPos;
            Size = actualSize;
        }

        /// <summary>
        /// Gets or sets the size of the Region of interest
        /// </summary>
        public System.Windows.Size Size { get; set; }

        /// <summary>
        /// Gets or sets the position of the Region of interest
        /// </summary>
        public System.Windows.Point Position { get; set; }
    }

    /// <summary>
    /// Simple helper to tag a Control to be a Region of interest.
    /// It sends a messages with the relative position and dimensions to the DirectXScene.
    /// If the control has a SiCSidePanelViewModel as DataContext the ROI is identified by the DataContext's SelectionTarget property
    /// otherwise the ID property is taken as ROI identification
    /// </summary>
    public class SiCROIPositionTracker : SiCAboveSceneElementPlaceholderBase
    {
        /// <summary>
        /// Null when the main window is not a SiCCommonMainWindow; then no region is ever reported
        /// or deleted.
        /// </summary>
        private SiCCommonMainWindow _commonMainWindow;

        /// <summary>
        /// Dependency property for the explicit provided identifier for the Region of interest
        /// </summary>
        public static readonly DependencyProperty IDProperty = DependencyProperty.Register(
                                                                                                "ID",
                                                                                                typeof(string),
                                                                                                typeof(SiCROIPositionTracker),
                                                                                                new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Dependency property for the explicit provided identifier for the Region of interest
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("ID")]
        public string ID
        {
            get { return (string)GetValue(IDProperty); }
            set { SetValue(IDProperty, value); }
        }

        /// <summary>
        /// Creates a new instance of the SiCROIPositionTracker class.
        /// It sets the isActive property to true
        /// </summary>
        public SiCROIPositionTracker()
        {
            _isActive = true;
            // The main window is read once at construction, so a tracker created before the main
            // window is assigned never reports.
            _commonMainWindow = Application.Current.MainWindow as SiCCommonMainWindow;
        }

        private string GetID()
        {
            string string_Identification = string.Empty;
            SiCSidePanelViewModel viewmodel = DataContext as SiCSidePanelViewModel;
            // A side panel data context takes precedence over an explicit ID, even when ID is set.
            if (viewmodel != null)
            {
                // This throws if SelectionTarget is null.
                string_Identification = viewmodel.SelectionTarget.ToString();
            }
            else if (!String.IsNullOrEmpty(ID))
            {
                string_Identification = ID;
            }
            // With neither source present the identifier is empty, and all such trackers share
            // that one key in the scene.
            return string_Identification;
        }

        /// <summary>
        /// reimplementation of the baseclass method to signal the new position to the DirectXScene
        /// </summary>
        protected override void SendUpdateMessage(Point newPosition, Size newSize)
        {
            if (_commonMainWindow != null)
            {
                // A hidden tracker or one with zero width or height removes its region instead of
                // reporting an empty one, so the scene keeps no stale areas.
                if (IsVisible && newSize.Height > 0 && newSize.Width > 0)
                    _commonMainWindow.MainSceneInstance.SetROI(GetID(), new SiCROIPosition(newPosition, newSize));
                else
                    _commonMainWindow.MainSceneInstance.DeleteROI(GetID());
            }
        }
    }
}
