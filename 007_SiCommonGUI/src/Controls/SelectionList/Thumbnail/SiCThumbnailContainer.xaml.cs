using SiCommonGUI.Controls.Enums;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.Thumbnail
{
    public partial class SiCThumbnailContainer : UserControl
    {
        /// <summary>
        /// The actual View Option. Default None active.
        /// </summary>
        public SiEThumbnailBarViewOptions ActiveViewOption
        {
            get { return (SiEThumbnailBarViewOptions)GetValue(ActiveViewOptionProperty); }
            set { SetValue(ActiveViewOptionProperty, value); }
        }

        /// <summary>
        /// Represents a Thumbnail Container.
        /// </summary>
        public SiCThumbnailContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Toggles the the Filter List.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleFilterList(object sender, RoutedEventArgs e)
        {
            // Clicking the button of the active view sets None, and clicking any other button
            // replaces it, so at most one of the four views is active at a time.
            ActiveViewOption = ActiveViewOption == SiEThumbnailBarViewOptions.Filter
                ? SiEThumbnailBarViewOptions.None
                : SiEThumbnailBarViewOptions.Filter;
        }

        /// <summary>
        /// Toggles the the Modify List.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleModifyList(object sender, RoutedEventArgs e)
        {
            ActiveViewOption = ActiveViewOption == SiEThumbnailBarViewOptions.Modify
                ? SiEThumbnailBarViewOptions.None
                : SiEThumbnailBarViewOptions.Modify;
        }

        /// <summary>
        /// Toggles the the Option List.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleOptionList(object sender, RoutedEventArgs e)
        {
            ActiveViewOption = ActiveViewOption == SiEThumbnailBarViewOptions.Options
                ? SiEThumbnailBarViewOptions.None
                : SiEThumbnailBarViewOptions.Options;
        }

        /// <summary>
        /// Toggles the the Select List.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleSelectList(object sender, RoutedEventArgs e)
        {
            ActiveViewOption = ActiveViewOption == SiEThumbnailBarViewOptions.Select
                ? SiEThumbnailBarViewOptions.None
                : SiEThumbnailBarViewOptions.Select;
        }

        /// <summary>
        /// The default None means no list is open until one of the toggle buttons is clicked; every
        /// change goes through ActiveViewOptionPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty ActiveViewOptionProperty =
            DependencyProperty.Register("ActiveViewOption", typeof(SiEThumbnailBarViewOptions), typeof(SiCThumbnailContainer), new FrameworkPropertyMetadata(SiEThumbnailBarViewOptions.None, ActiveViewOptionPropertyChanged));

        /// <summary>
        /// Calls when the "ActiveViewOption" was changed.
        /// </summary>
        /// <param name="sender">Thumbnail Container.</param>
        /// <param name="args">Containing old and new value.</param>
        private static void ActiveViewOptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback receives any DependencyObject, so the cast is checked before the
            // container is used.
            SiCThumbnailContainer container = sender as SiCThumbnailContainer;
            if (container != null)
            {
                SiEThumbnailBarViewOptions option = (SiEThumbnailBarViewOptions)args.NewValue;
            }
        }
    }
}
