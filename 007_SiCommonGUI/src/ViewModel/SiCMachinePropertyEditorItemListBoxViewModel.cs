/*
 * Shows a machine property whose value is chosen from options in an expandable list box. OnUpdate
 * applies incoming list items to a private collection wrapped by Items, as add, delete or in-place
 * update deltas keyed by list item ID. It then makes the view's current item follow the option
 * flagged IsSelected. Selecting an option posts, from a later dispatcher callback, a
 * selection-list message that carries a copy of the property with only the chosen list item ID.
 * The drop-down closes when the property row loses selection, and the options' IsFirst and IsLast
 * flags track their positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Specialized;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Collection;
using FenraNo.Collections;
using SiCommonGUI.Helpers;
using SiCommonGUI.Resources;
using FenraNo.Input;

namespace SiCommonGUI.ViewModel
{
  public class SiCMachinePropertyEditorItemListBoxViewModel : SiCMachinePropertyEditorItemViewModel
  {
    #region Private Members

    /// <summary>
    /// This is created on the first OnUpdate, so it and Items remain null until that call; later
    /// updates reuse the same instance.
    /// </summary>
    private SiCObservableCollection<SiCMachinePropertyEditorItemListItemViewModel> _itemsVM = null;

    #endregion //Private Members

    #region Public Members

    /// <summary>
    ///  Gets <see cref="SiCTypedCollectionViewSource{T}"/> for Filter, Sort and Group purposes.
    /// </summary>
    public SiCTypedCollectionViewSource<SiCMachinePropertyEditorItemListItemViewModel> Items { get; private set; }

    #endregion //Public Members

    #region Constructor

    public SiCMachinePropertyEditorItemListBoxViewModel()
      : this(null)
    {
    }

    public SiCMachinePropertyEditorItemListBoxViewModel(SiSMachinePropertyInfo originalValue)
      : base(originalValue)
    {
    }

    #endregion //Constructor

    #region Dependency Properties

    /// <summary>
    /// The <see cref="DependencyProperty"/> for <see cref="IsExpanded"/>.
    /// </summary>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachinePropertyEditorItemListBoxViewModel.IsExpanded"/>
    public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(SiCMachinePropertyEditorItemListBoxViewModel), new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gets or sets whether this instance of <see cref="SiCMachinePropertyEditorItemListBoxViewModel" /> is expanded.
    /// </summary>
    /// <value><c>true</c> if collection dropdown is expanded, otherwise, <c>false</c>.</value>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachinePropertyEditorItemListBoxViewModel.IsExpandedProperty"/>
    [Browsable(false)]
    public bool IsExpanded
    {
      get { return (bool)GetValue(IsExpandedProperty); }
      set { SetValue(IsExpandedProperty, value); }
    }

    #endregion //Dependency Properties

    #region SiItemList

    /// <summary>
    ///  Gets the list items information.
    /// </summary>
    /// <returns>The information of all selected list items.</returns>
    private IEnumerable<VelleVan.Consts.SiSMachinePropertyListItemInfo> GetListItemsInfo()
    {
      // ListBox
      foreach (SiCMachinePropertyEditorItemListItemViewModel item in _itemsVM)
      {
        // Evaluation is lazy: only options whose IsSelected is true at enumeration time are
        // yielded, in collection order. A prior OnUpdate is required, because _itemsVM is created
        // there.
        if (item.IsSelected == true)
        {
          yield return item.GetListItemInfo();
        }
      }
      yield break;
    }

    #endregion //SiItemList

    #region SiCMachinePropertyEditorItemViewModel overrides

    /// <summary>
    /// These two overrides give the base class a top-aligned selection area with a fixed height of
    /// 40 for this row type.
    /// </summary>
    protected override System.Windows.VerticalAlignment GetSelectionVerticalAlignment()
    {
      return VerticalAlignment.Top;
    }

    protected override double GetSelectionHeight()
    {
      return 40;
    }

    protected override void OnIsSelectedChanged(EventArgs e)
    {
      base.OnIsSelectedChanged(e);

      // A row that loses selection never keeps its list open; a row that is already collapsed is
      // left unchanged.
      if (this.IsSelected == false && this.IsExpanded == true)
      {
        this.IsExpanded = false;
      }
    }

    protected override void OnOriginalValueChanged(SiSMachinePropertyInfo oldValue, SiSMachinePropertyInfo newValue)
    {
      base.OnOriginalValueChanged(oldValue, newValue);
    }

    /// <summary>
    ///  Posts the current state as selection list message.
    /// </summary>
    /// <param name="listItemId">List item identifier.</param>
    private void SendCurrentState(int listItemId)
    {
      // A deep copy is sent, so clearing m_ListItems and setting m_ListItemID do not touch
      // OriginalValue. For example, choosing the option with Id 3 posts the property with no list
      // items and m_ListItemID 3.
      var message = new SiSMessageWFASelectionListData()
      {
        m_MachinePropertyInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue),
        selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CONFIGURATOR_GENERIC_MACHINES)
      };
      message.m_MachinePropertyInfo.m_ListItems = null;
      message.m_MachinePropertyInfo.m_ListItemID = listItemId;
      new SiCAPIMessageWFASelectionListLevel2(message).Post();
    }

    protected override void OnUpdate(SiSMachinePropertyInfo updateValue)
    {
      base.OnUpdate(updateValue);

      //Initializing ItemsVM
      if (_itemsVM == null)
      {
        // The handler is attached before the first Add, so IsFirst and IsLast are set for the
        // initial options as well.
        _itemsVM = new SiCObservableCollection<SiCMachinePropertyEditorItemListItemViewModel>();
        _itemsVM.CollectionChanged += ItemsVM_CollectionChanged;
        
        Items = new SiCTypedCollectionViewSource<SiCMachinePropertyEditorItemListItemViewModel>(_itemsVM);
      }


      //Updating List Items if any
      if (updateValue != null && updateValue.m_ListItems != null)
      {
        foreach (var listItem in updateValue.m_ListItems)
        {
          // ADD appends without a duplicate check, so two ADD entries with the same ID give two
          // options.
          if (listItem.eMsgAction == SiEMessageAction.ADD)
          {
            SiCMachinePropertyEditorItemListItemViewModel item = null;
            if (listItem != null)
            {
              item = new SiCMachinePropertyEditorItemListItemViewModel(listItem);
              item.DependencyPropertyChanged += ListItem_DependencyPropertyChanged;
              item.PropertyChanged += ListItem_PropertyChanged;
              _itemsVM.Add(item);
            }
          }
          else
          {
            // The loop walks backward so that RemoveAt(i) does not skip the elements still to be
            // checked. DEL removes the first match and unhooks both handlers; any other action
            // calls Update on every option that has that ID.
            for (int i = _itemsVM.Count - 1; i >= 0; --i)
            {
              SiCMachinePropertyEditorItemListItemViewModel item = _itemsVM[i];
              if (item.OriginalValue.m_MachinePropertyListItemID == listItem.m_MachinePropertyListItemID)
              {
                if (listItem.eMsgAction == SiEMessageAction.DEL)
                {
                  _itemsVM.RemoveAt(i);
                  item.DependencyPropertyChanged -= ListItem_DependencyPropertyChanged;
                  item.PropertyChanged -= ListItem_PropertyChanged;
                  break;
                }
                else
                {
                  item.Update(listItem, true);
                }
              }
            }
          }
        }

        //Set IsSelected
        if (this.Items != null && this.Items.View != null)
        {
          SiCMachinePropertyEditorItemListItemViewModel viewModel = null;
          // When several options report IsSelected, the last one in view order becomes current;
          // with none selected, MoveCurrentTo(null) clears the current item.
          foreach (SiCMachinePropertyEditorItemListItemViewModel item in this.Items.View)
          {
            if (item.IsSelected == true)
            {
              viewModel = item;
            }
          }
          this.Items.View.MoveCurrentTo(viewModel);
        }
      }      
    }

    protected override void OnUpdateOriginalValue(SiSMachinePropertyInfo updateValue)
    {
      base.OnUpdateOriginalValue(updateValue);
    }

    #endregion //SiCMachinePropertyEditorItemViewModel overrides

    #region Handler

    private void ListItem_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
    }

    private void ListItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      SiCMachinePropertyEditorItemListItemViewModel itemViewModel = sender as SiCMachinePropertyEditorItemListItemViewModel;
      if (itemViewModel != null && itemViewModel.IsSelected == true && e.PropertyName == "IsSelected")
      {
        // Only a change of IsSelected to true gets here, so deselecting posts nothing. The send
        // runs in a later dispatcher callback at Render priority, outside the change notification.
        this.Dispatcher.BeginInvoke(new Action(() =>
        {
          SendCurrentState(itemViewModel.Id);
        }), DispatcherPriority.Render);
      }
    }

    /// <summary>
    ///  Handles the CollectionChanged event of the ItemsVM control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
    private void ItemsVM_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Move and Replace do not recompute the flags; only Add, Remove and Reset do.
      if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
      {
        // With four options, index 0 is first, index 3 is last, and indices 1 and 2 are neither.
        // An empty collection changes no flags.
        if (_itemsVM.Count > 1)
        {
          for (int i = 0; i < _itemsVM.Count; i++)
          {
            SiCMachinePropertyEditorItemListItemViewModel viewModel = _itemsVM[i];
            if (i == 0)
            {
              viewModel.IsFirst = true;
              viewModel.IsLast = false;
            }
            else if (i == _itemsVM.Count - 1)
            {
              viewModel.IsFirst = false;
              viewModel.IsLast = true;
            }
            else
            {
              viewModel.IsFirst = false;
              viewModel.IsLast = false;
            }
          }
        }
        else if (_itemsVM.Count == 1)
        {
          // A lone option counts as both first and last.
          _itemsVM[0].IsLast = true;
          _itemsVM[0].IsFirst = true;
        }
      }
    }

    #endregion //Handler
  }
}
