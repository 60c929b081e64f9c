/*
 * Tile presenter container for pick points that registers itself with the selection list manager
 * when constructed, shows itself when an item is added and collapses when removing leaves it
 * empty.
 */
namespace SiCommonGUI.Controls.SelectionList
{
  using System;
  using System.Windows;
  using Logging;
  using FenraNo.SelectionList;
  using VelleVan.Consts;

  internal class SiCTilePresenterPickPointContainer : SiCTilePresenterContainer
  {
    static SiCTilePresenterPickPointContainer()
    {
      // Override DefaultStyleKeyProperty with FrameworkPropertyMetadata to enable theme overwrite
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterPickPointContainer), new FrameworkPropertyMetadata(typeof(SiCTilePresenterPickPointContainer)));
    }
    public SiCTilePresenterPickPointContainer() : base()
    {      
      // Each new instance is registered under eSTNoListPickPoint at construction.
      SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.eSTNoListPickPoint, this);
    }

    public override void AddItem(object item, string parentkey = null)
    {
      // The parentkey argument is dropped; items are always added with a null parent key.
      base.AddItem(item, null);

      Visibility = Visibility.Visible;
    }

    public override bool RemoveItem(object item)
    {
      var result = base.RemoveItem(item);

      if(Items.Count < 1)
      {
        Visibility = Visibility.Collapsed;
      }

      return true;
    }
  }
}
