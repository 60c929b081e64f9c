/*
 * Scroll bar subclass that adds a ThumbnailBarItems dependency property holding a
 * ListCollectionView, with a null default and a change callback.
 */
using System.Windows;
using System.Windows.Data;
using FenraNo;

namespace SiCommonGUI.Controls.SelectionList.Thumbnail
{
  public class SiCBindableScrollBarThumbnail : SiCBindableScrollBar
  {
    #region ThumbnailBarItems

    /// <summary>
    /// The default value is null; WPF calls ThumbnailBarPropertyChanged each time the value
    /// changes.
    /// </summary>
    public static readonly DependencyProperty ThumbnailBarItemsProperty = DependencyProperty.Register("ThumbnailBarItems",
        typeof(ListCollectionView), typeof(SiCBindableScrollBarThumbnail),
        new FrameworkPropertyMetadata(null,
            ThumbnailBarPropertyChanged));

    /// <summary>
    /// This CLR wrapper and any binding share the one dependency-property value.
    /// </summary>
    public ListCollectionView ThumbnailBarItems
    {
      set { SetValue(ThumbnailBarItemsProperty, value); }
      get { return (ListCollectionView)GetValue(ThumbnailBarItemsProperty); }
    }

    private static void ThumbnailBarPropertyChanged(
        DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      // Get reference to the Wrapped object
      var uiElement = sender as SiCBindableScrollBarThumbnail;

      var nnew = args.NewValue as ListCollectionView;
    }

    public SiCBindableScrollBarThumbnail()
    {
    }

    public void ChangeElements()
    {
    }

    #endregion
  }
}
