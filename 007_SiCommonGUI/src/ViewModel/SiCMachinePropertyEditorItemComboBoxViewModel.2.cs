/*
 * Shows a machine property whose value is picked from a list of options. Each OnUpdate applies the
 * incoming list items to a private collection as add, delete or in-place update deltas keyed by
 * list item ID, and Items wraps that collection for binding. After each batch of deltas, the
 * view's current item follows the option flagged IsSelected. When an option becomes selected, the
 * choice is posted later through the dispatcher as a selection-list message. A collection-changed
 * handler keeps the options' IsFirst and IsLast flags in step with their positions.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Collection;
using FenraNo.Collections;
using FenraNo.Input;
using FenraNo.Utilities;
using SiCommonGUI.Resources;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.ViewModel
{
  /// <summary>
  ///  SiCMachinePropertyEditorItemComboBoxViewModel.
  /// </summary>
  /// <seealso cref="SiCMachinePropertyEditorItemViewModel" />
  public class SiCMachinePropertyEditorItemComboBoxViewModel : SiCMachinePropertyEditorItemViewModel
  {
    #region Private Members

    /// <summary>
    /// This is created on the first OnUpdate, so it and Items are null until then; every later
    /// update reuses the same instance.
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

    public SiCMachinePropertyEditorItemComboBoxViewModel()
      : this(null)
    {
    }

  public SiCMachinePropertyEditorItemComboBoxViewModel(SiSMachinePropertyInfo originalValue)
      : base(originalValue)
    {
    }

    #endregion //Constructor

    #region SiCMachinePropertyEditorItemViewModel overrides

    protected override void OnOriginalValueChanged(SiSMachinePropertyInfo oldValue, SiSMachinePropertyInfo newValue)
    {
      base.OnOriginalValueChanged(oldValue, newValue);
    }

    private void SendCurrentState(SiSRangeInfo info = null)
    {
    }

    protected override void OnUpdate(SiSMachinePropertyInfo updateValue)
    {
      base.OnUpdate(updateValue);

      //Initializing ItemsVM
      if (_itemsVM == null)
      {
        // The handler is attached before any option is added, so the very first additions already
        // set IsFirst and IsLast.
        _itemsVM = new SiCObservableCollection<SiCMachinePropertyEditorItemListItemViewModel>();
        _itemsVM.CollectionChanged += ItemsVM_CollectionChanged;

        Items = new SiCTypedCollectionViewSource<SiCMachinePropertyEditorItemListItemViewModel>(_itemsVM);
      }

      //Updating List Items if any
      if (updateValue != null && updateValue.m_ListItems != null)
      {
        // ADD entries are appended without a check for an existing ID, so the same ID sent twice
        // as ADD produces two options.
        foreach (var listItem in updateValue.m_ListItems)
        {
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
            // The search runs from the end so that RemoveAt(i) does not shift indices still to be
            // visited. DEL removes the first match and detaches both handlers, while any other
            // action updates every option that has that ID.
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
          // If several options report IsSelected, the last one in view order wins; if none do,
          // MoveCurrentTo(null) leaves the view without a current item.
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

    private void ListItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      SiCMachinePropertyEditorItemListItemViewModel itemViewModel = sender as SiCMachinePropertyEditorItemListItemViewModel;
      if (itemViewModel != null && itemViewModel.IsSelected == true && e.PropertyName == "IsSelected")
      {
        // This fires only when IsSelected changes to true, so deselecting sends nothing. The
        // message is posted from a later dispatcher callback at Render priority rather than inside
        // the change notification.
        this.Dispatcher.BeginInvoke(new Action(() =>
        {
          SendCurrentState(itemViewModel.Id);
        }), DispatcherPriority.Render);
      }
    }

    /// <summary>
    ///  Posts the current state as selection list message.
    /// </summary>
    /// <param name="listItemId">List item identifier.</param>
    private void SendCurrentState(int listItemId)
    {
      // A deep copy is sent, so clearing m_ListItems and setting m_ListItemID leave
      // OriginalValue's own list intact. For example, selecting the option with Id 7 posts the
      // property with no list items and m_ListItemID 7.
      var message = new SiSMessageWFASelectionListData()
      {
        m_MachinePropertyInfo= SiCDeepCopyHelper.DeepCopy(OriginalValue),
        selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CONFIGURATOR_GENERIC_MACHINES)
      };
      message.m_MachinePropertyInfo.m_ListItems = null;
      message.m_MachinePropertyInfo.m_ListItemID = listItemId;
      new SiCAPIMessageWFASelectionListLevel2(message).Post();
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

    /// <summary>
    ///  Handles the CollectionChanged event of the ItemsVM control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
    private void ItemsVM_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Only Add, Remove and Reset recompute the flags; Move and Replace keep the existing ones.
      if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
      {
        // With three options, index 0 gets IsFirst, index 2 gets IsLast and index 1 gets neither.
        // An emptied collection changes no flags.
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
          // A single option is both first and last.
          _itemsVM[0].IsLast = true;
          _itemsVM[0].IsFirst = true;
        }
      }
    }

    #endregion //Handler
  }
}
