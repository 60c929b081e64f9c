/*
 * Selection-list model for parameter-set records, shown as icon presenter buttons and grouped by
 * the default parameter group description. The interface's base-typed add, update and remove calls
 * are passed to the typed base methods through casts. A second ListCollectionView over the same
 * Items is kept for outside use.
 */
using System.Windows.Data;
using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Config
{
  public class SiCConfigParameterSetListModel : SiCSelectionListCtrlModel<SiSParameterSetDTOInfo, SiCIconPresenterButton>,
                    SiISelectionList
  {
    /// <summary>
    /// Reference to the underlying ListCollectionView that contains the items.
    /// </summary>
    private readonly ListCollectionView _collectionView;

    public ListCollectionView CollectionView
    {
      get
      {
        return _collectionView;
      }
    }

    public SiCConfigParameterSetListModel()
    {
      // The grouping below is added to ItemsViewSource, not to this view.
      _collectionView = new ListCollectionView(Items);

      ItemsViewSource.GroupDescriptions.Add(SiCConfigParameterGroupDescription.Default);
    }

    /// <summary>
    /// A non-null info of another type makes the cast throw InvalidCastException; the same holds
    /// for update and remove.
    /// </summary>
    public void AddItem(SiSListItemInfoBase info)
    {
      base.AddItem((SiSParameterSetDTOInfo)info);
    }

    public bool UpdateItem(SiSListItemInfoBase info)
    {
      return base.UpdateItem((SiSParameterSetDTOInfo)info);
    }

    public bool RemoveItem(SiSListItemInfoBase info)
    {
      return base.RemoveItem((SiSParameterSetDTOInfo)info);
    }

    public override bool ShowOnCrystalLayer()
    {
      return true;
    }

    /// <summary>
    /// The explicit interface key reads and writes the base key, so both access paths share one
    /// value.
    /// </summary>
    SiCSelectionListKey SiISelectionList.GuiElementKey
    {
      get
      {
        return base.GuiElementKey;
      }
      set
      {
        base.GuiElementKey = value;
      }
    }
  }
}
