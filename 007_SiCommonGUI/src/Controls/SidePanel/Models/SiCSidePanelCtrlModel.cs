using System.Windows.Data;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Base;


namespace SiCommonGUI.Controls.SidePanel.Models
{
  /// <summary>
  /// Base class for <see cref="SiCSidePanel"/> controller
  /// </summary>
  /// <typeparam name="TItemInfo">Type of item infos</typeparam>
  /// <typeparam name="TItemControl">The CustomControl that should be used to represent an item in the list. </typeparam>
  internal class SiCSidePanelCtrlModel<TItemInfo, TItemControl> : SiCSelectionListCtrlModel<TItemInfo, TItemControl>
    where TItemInfo : SiSListItemInfoBase
    where TItemControl : SiCIconPresenterButton
  {
    #region fields

    private readonly CollectionViewSource _currentDisplayItemsViewSource = new CollectionViewSource();
    private readonly CollectionViewSource _selectedItemsViewSource = new CollectionViewSource();
    /// <summary>
    /// Set from outside and cleared by CheckForModificationVisibility after the next insert or
    /// update while the list is visible.
    /// </summary>
    private bool _isVisibleOnNextModification;
    private bool _isListVisible;

    #endregion

    #region constructor

    /// <summary>
    /// Constructor 
    /// </summary>
    protected SiCSidePanelCtrlModel()
    {
      // Otherwise, it overlays the center part of the header
      IsVisible = false;
    }

    #endregion

    #region properties

    /// <summary>
    /// Indicates whether the list should be visible after the next
    /// item list modification.
    /// </summary>
    /// <remarks>
    /// Used to disappear the list after clicking a toolaid item with a short
    /// list.
    /// </remarks>
    public bool IsVisibleOnNextModification
    {
      // Plain field with no change notification, so bindings to it do not refresh when it changes.
      get { return _isVisibleOnNextModification; }
      set { _isVisibleOnNextModification = value; }
    }

    #endregion

    #region public methods


    /// <see cref="SiCSelectionListCtrlModel{TItemInfo, TItemControl}.AddItem"/>
    public override void AddItem(TItemInfo info)
    {
      base.AddItem(info);
      // Delete and other actions do not touch the one-shot flag; only insert and update count as a
      // modification.
      if (info.eMsgAction == SiEMessageAction.eMA_Insert ||
          info.eMsgAction == SiEMessageAction.eMA_Update)
      {
        CheckForModificationVisibility();
      }
    }

    /// <see cref="SiCSelectionListCtrlModel{TItemInfo, TItemControl}.UpdateItem"/>
    public override bool UpdateItem(TItemInfo info)
    {
      bool result = base.UpdateItem(info);

      if (info.eMsgAction == SiEMessageAction.eMA_Insert ||
          info.eMsgAction == SiEMessageAction.eMA_Update)
      {
        CheckForModificationVisibility();
      }

      return result;
    }

    /// <summary>
    /// Resets <see cref="IsVisibleOnNextModification"/> when it is set and
    /// <see cref="IsListVisible"/> is true.
    /// </summary>
    private void CheckForModificationVisibility()
    {
      // The flag is only used up when the list is actually showing; while hidden it carries over
      // to later modifications.
      if (IsVisibleOnNextModification &&
          IsListVisible)
      {
        IsVisibleOnNextModification = false;
      }
    }

    /// <see cref="SiCSelectionListCtrlModel{TItemInfo,TItemControl}.ClearItems"/>
    public override void ClearItems()
    {
      base.ClearItems();
      // Clearing always hides the panel, so an empty list is never shown.
      IsVisible = false;
    }

    /// <summary>
    /// Indicates whether the pain is visible or not.
    /// </summary>
    public bool IsListVisible
    {
      get { return _isListVisible; }
      protected set
      {
        if (_isListVisible != value)
        {
          _isListVisible = value;
          OnPropertyChanged("IsListVisible");
        }
      }
    }

    /// <summary>
    /// Usually the displayed items.
    /// </summary>
    public CollectionViewSource CurrentDisplayItemsViewSource
    {
      get
      {
        // The source is bound lazily on first access because Items may not be available yet when
        // the field initialiser runs.
        if (_currentDisplayItemsViewSource.Source == null)
        {
          _currentDisplayItemsViewSource.Source = Items;
        }

        return _currentDisplayItemsViewSource;
      }
    }

    /// <summary>
    /// Only the selected items
    /// </summary>
    public CollectionViewSource SelectedItemsViewSource
    {
      get
      {
        if (_selectedItemsViewSource.Source == null)
        {
          _selectedItemsViewSource.Source = SelectedItems;
        }

        return _selectedItemsViewSource;
      }
    }

    #endregion
  }
}
