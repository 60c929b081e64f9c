/*
 * Adds a ThumbnailBarItems dependency property, holding a ListCollectionView, to the bindable
 * scroll bar it derives from. The registered change callback, the constructor and ChangeElements
 * have empty bodies, so in the code shown a new value is only stored in the property system.
 */
using System.Windows;
using System.Windows.Data;
using FenraNo;

namespace SiCommonGUI.Controls.SelectionList.Thumbnail
{
    public class SiCBindableScrollBarThumbnail : SiCBindableScrollBar
    {
        #region Dependency Properties

        /// <summary>
        /// The items of the Thumbnail Bar.
        /// </summary>
        public ListCollectionView ThumbnailBarItems
        {
            get { return (ListCollectionView)GetValue(ThumbnailBarItemsProperty); }
            set { SetValue(ThumbnailBarItemsProperty, value); }
        }

        /// <summary>
        /// Registered with a default of null, so the getter's cast returns null until a view is
        /// assigned or bound. The change callback runs when the value changes but does nothing.
        /// </summary>
        public static readonly DependencyProperty ThumbnailBarItemsProperty =
          DependencyProperty.Register("ThumbnailBarItems", typeof(ListCollectionView), typeof(SiCBindableScrollBarThumbnail),
              new FrameworkPropertyMetadata(null, 
                  ThumbnailBarPropertyChanged));

        private static void ThumbnailBarPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        #endregion

        public SiCBindableScrollBarThumbnail()
        {

        }

        public void ChangeElements()
        {

        }
    }
}
