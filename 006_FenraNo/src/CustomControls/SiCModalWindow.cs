/*
 * A dialog window whose dependency properties hand its style the values to show: close button,
 * header, style pattern, header image, additional information lines and the visibility of their
 * grid. When it is built with isSidePanelsHidden set, its Loaded handler asks SiCWindowService to
 * hide the other visible owned windows. Its Closed handler asks the service to show again whatever
 * it hid for this window, keyed by the window itself; if nothing was hidden for it, the service
 * does nothing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a window that is shown as a dialog. It can hide the side panels (the windows
    /// owned by the main window) while it is open.
    /// </summary>
    public class SiCModalWindow : SiCWindow
    {
        /// <summary>
        /// Both HasCloseButton and HasHeader default to true.
        /// </summary>
        public static readonly DependencyProperty HasCloseButtonProperty =
            DependencyProperty.Register(nameof(HasCloseButton), typeof(bool), typeof(SiCModalWindow), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty HasHeaderProperty =
            DependencyProperty.Register(nameof(HasHeader), typeof(bool), typeof(SiCModalWindow), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty StylePatternProperty =
            DependencyProperty.Register(nameof(StylePattern), typeof(SiEStylePatternModalWindow?), typeof(SiCModalWindow), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Collapsed by default and kept apart from AdditionalInformationList; setting the list
        /// does not change this value.
        /// </summary>
        public static readonly DependencyProperty AdditionalInfoGridVisibilityProperty =
            DependencyProperty.Register(nameof(AdditionalInfoGridVisibility), typeof(Visibility), typeof(SiCModalWindow), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty HeaderImageProperty =
            DependencyProperty.Register(nameof(HeaderImage), typeof(ImageSource), typeof(SiCModalWindow), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty AdditionalInformationListProperty =
            DependencyProperty.Register(nameof(AdditionalInformationList), typeof(List<string>), typeof(SiCModalWindow), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// A dialog created without an argument leaves the side panels shown.
        /// </summary>
        public SiCModalWindow()
            : this(false)
        {
        }

        public SiCModalWindow(bool isSidePanelsHidden)
        {
            IsSidePanelsHidden = isSidePanelsHidden;
            // Hiding waits for Loaded, so the side panels disappear only once the dialog has
            // loaded; the service skips the dialog itself by reference.
            Loaded += (s, e) =>
            {
                if (IsSidePanelsHidden)
                {
                    SiCWindowService.HideAllChildWindows(this);
                }
            };
            // Unhiding is registered whatever the flag is; when nothing was hidden, the service
            // finds no entry for this window and returns.
            Closed += (s, e) => SiCWindowService.UnhideAllChildWindows(this);
        }

        /// <summary>
        /// Fixed at construction, because the setter is private; the Loaded handler reads it when
        /// the window loads.
        /// </summary>
        public bool IsSidePanelsHidden { get; private set; }

        public bool HasCloseButton
        {
            get { return (bool)GetValue(HasCloseButtonProperty); }
            set { SetValue(HasCloseButtonProperty, value); }
        }

        public bool HasHeader
        {
            get { return (bool)GetValue(HasHeaderProperty); }
            set { SetValue(HasHeaderProperty, value); }
        }

        /// <summary>
        /// The style the window is shown in; null for the default one.
        /// </summary>
        public SiEStylePatternModalWindow? StylePattern
        {
            get { return (SiEStylePatternModalWindow?)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        /// <summary>
        /// The icon of the header; null shows none.
        /// </summary>
        public ImageSource HeaderImage
        {
            get { return (ImageSource)GetValue(HeaderImageProperty); }
            set { SetValue(HeaderImageProperty, value); }
        }

        /// <summary>
        /// The lines of the additional information grid.
        /// </summary>
        public List<string> AdditionalInformationList
        {
            get { return (List<string>)GetValue(AdditionalInformationListProperty); }
            set { SetValue(AdditionalInformationListProperty, value); }
        }

        public Visibility AdditionalInfoGridVisibility
        {
            get { return (Visibility)GetValue(AdditionalInfoGridVisibilityProperty); }
            set { SetValue(AdditionalInfoGridVisibilityProperty, value); }
        }
    }
}
