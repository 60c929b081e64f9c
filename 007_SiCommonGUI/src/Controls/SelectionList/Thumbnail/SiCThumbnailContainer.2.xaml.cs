/*
 * Tracks which thumbnail-bar panel is open in the ActiveViewOption dependency property, where None
 * means no panel. Four toggle handlers each open their own panel, or close it when it is already
 * open. Because every handler writes a single value, at most one of Filter, Modify, Options and
 * Select is active at a time, and opening one closes the others.
 */
using System.Windows;
using SiCommonGUI.Controls.Enums;

namespace SiCommonGUI.Controls.SelectionList.Thumbnail
{
  public partial class SiCThumbnailContainer
  {
    /// <summary>
    /// The default is None, so no panel is open until a toggle sets one.
    /// </summary>
    public static readonly DependencyProperty ActiveViewOptionProperty = DependencyProperty.Register("ActiveViewOption",
        typeof(SiEThumbnailBarViewOptions), typeof(SiCThumbnailContainer),
        new FrameworkPropertyMetadata(SiEThumbnailBarViewOptions.None,
            ActiveViewOptionPropertyChanged));

    public SiEThumbnailBarViewOptions ActiveViewOption
    {
      set { SetValue(ActiveViewOptionProperty, value); }
      get { return (SiEThumbnailBarViewOptions)GetValue(ActiveViewOptionProperty); }
    }

    /// <summary>
    /// Senders that are not a SiCThumbnailContainer are ignored.
    /// </summary>
    private static void ActiveViewOptionPropertyChanged(
        DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      // Get reference to the Wrapped object
      SiCThumbnailContainer uiElement = sender as SiCThumbnailContainer;
      if (uiElement == null) return;

      var vvi = (SiEThumbnailBarViewOptions) args.NewValue;
    }

    /// <summary>
    /// InitializeComponent loads the markup half of this partial class.
    /// </summary>
    public SiCThumbnailContainer()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Example: with Filter active, a click sets None; with Modify active, a click sets Filter and
    /// so closes Modify.
    /// </summary>
    private void ToggleFilterList(object sender, RoutedEventArgs e)
    {
      if (ActiveViewOption == SiEThumbnailBarViewOptions.Filter)
      {
        ActiveViewOption = SiEThumbnailBarViewOptions.None;
        return;
      }

      ActiveViewOption = SiEThumbnailBarViewOptions.Filter;

    }

    /// <summary>
    /// Same toggle pattern for the Modify panel.
    /// </summary>
    private void ToggleModifyList(object sender, RoutedEventArgs e)
    {
      if (ActiveViewOption == SiEThumbnailBarViewOptions.Modify)
      {
        ActiveViewOption = SiEThumbnailBarViewOptions.None;
        return;
      }

      ActiveViewOption = SiEThumbnailBarViewOptions.Modify;

    }

    /// <summary>
    /// Same toggle pattern for the Options panel.
    /// </summary>
    private void ToggleOptionList(object sender, RoutedEventArgs e)
    {
      if (ActiveViewOption == SiEThumbnailBarViewOptions.Options)
      {
        ActiveViewOption = SiEThumbnailBarViewOptions.None;
        return;
      }

      ActiveViewOption = SiEThumbnailBarViewOptions.Options;

    }

    /// <summary>
    /// Same toggle pattern for the Select panel.
    /// </summary>
    private void ToggleSelectList(object sender, RoutedEventArgs e)
    {

      if (ActiveViewOption == SiEThumbnailBarViewOptions.Select)
      {
        ActiveViewOption = SiEThumbnailBarViewOptions.None;
        return;
      }

      ActiveViewOption = SiEThumbnailBarViewOptions.Select;

    }
  }
}
