/*
 * View model for a selection list of archived stack orders, shared as one lazily created instance.
 * The static constructor binds four routed commands on every DataGrid and Button to that instance.
 * A left click copies the grid's enabled selected rows into SelectedView, sends them with a click
 * type to SiCSelectionListManager, and rebuilds SelectedThumbnail from PreviewThumbnailList.
 * ListUpdateCompleted refreshes PreviewThumbnailList from ItemsCollection before rebuilding the
 * thumbnails. Step menu messages are queued and then processed to switch the Search flag and
 * SearchText on or off.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel.SelectionList;
using FenraNo;
using FenraNo.Base;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  public partial class SiCStackArchiveOrderModel : SiCExtendedSelectionListViewModel<SiCStackOrderInfoViewModel, SiSStackOrderInfo>, SiIMonolithicList
  {
    #region general members

    /// <summary>
    /// Menu messages are enqueued here on arrival and handled later in
    /// messageQueuePatientSearch_ProcessCommand.
    /// </summary>
    private SiCCommandQueue<SiSMessageGUIMenuData> _messageQueuePatientSearch;
    /// <summary>
    /// Menu key of the message that set the current search text; a message-level Stop only clears
    /// the search when its key equals this one.
    /// </summary>
    private SiCMenuKey _searchPatientStepMenuKey;

    /// <summary>
    /// Created on first access to Instance; the static constructor reads Instance, so the object
    /// exists before any command binding is registered.
    /// </summary>
    private static SiCStackArchiveOrderModel _instance;

    /// <summary>
    /// One entry with an image brush per selected order that has a preview; always rebuilt as a
    /// whole new list by UpdateThumbnails.
    /// </summary>
    private List<OrderThumbnail> _selectedThumbnail;
    /// <summary>
    /// Stack orders taken from the enabled selected grid rows. SendSelectedElements puts this same
    /// list object into its message, so later Clear calls also empty what that message refers to.
    /// </summary>
    private List<SiSStackOrderInfo> _selectedView;
    /// <summary>
    /// One entry per stack order ID holding only the thumbnail ID, kept up to date by
    /// UpdateContent; no brush is created here.
    /// </summary>
    private List<OrderThumbnail> _previewThumbnailList;

    public static SiCStackArchiveOrderModel Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new SiCStackArchiveOrderModel();
        }

        return _instance;
      }
    }

    /// <summary>
    /// The setter raises PropertyChanged only when a new list is assigned; changes made inside the
    /// existing list raise nothing.
    /// </summary>
    public List<OrderThumbnail> SelectedThumbnail
    {
      get
      {
        return _selectedThumbnail;
      }
      set
      {
        _selectedThumbnail = value;
        OnPropertyChanged("SelectedThumbnail");
      }
    }

    private List<SiSStackOrderInfo> SelectedView
    {
      get
      {
        return _selectedView;
      }
      set
      {
        _selectedView = value;
        OnPropertyChanged("SelectedView");
      }
    }

    public List<OrderThumbnail> PreviewThumbnailList
    {
      get
      {
        return _previewThumbnailList;
      }
      set
      {
        _previewThumbnailList = value;
        OnPropertyChanged("PreviewThumbnailList");
      }
    }

    #region RestoreButtonSelectionClickType

    /// <summary>
    /// Click type sent when the restore command runs; the constructor sets DoubleClick as the
    /// starting value.
    /// </summary>
    public static readonly DependencyProperty restoreButtonSelectionClickTypeProperty =
      DependencyProperty.Register("RestoreButtonSelectionClickType", typeof(SiESelectionClickType),
      typeof(SiCStackArchiveOrderModel));

    public SiESelectionClickType RestoreButtonSelectionClickType
    {
      get
      {
        return (SiESelectionClickType)GetValue(restoreButtonSelectionClickTypeProperty);
      }
      set
      {
        SetValue(restoreButtonSelectionClickTypeProperty, value);
      }
    }

    #endregion RestoreButtonSelectionClickType

    #region DeleteButtonSelectionClickType

    /// <summary>
    /// Click type sent when the delete command runs; the constructor sets SingleClick as the
    /// starting value.
    /// </summary>
    public static readonly DependencyProperty deleteButtonSelectionClickTypeProperty =
      DependencyProperty.Register("DeleteButtonSelectionClickType", typeof(SiESelectionClickType),
      typeof(SiCStackArchiveOrderModel));

    public SiESelectionClickType DeleteButtonSelectionClickType
    {
      get
      {
        return (SiESelectionClickType)GetValue(deleteButtonSelectionClickTypeProperty);
      }
      set
      {
        SetValue(deleteButtonSelectionClickTypeProperty, value);
      }
    }

    #endregion DeleteButtonSelectionClickType

    #region Search search text

    /// <summary>
    /// search properties for the orders
    /// </summary>

    public static readonly DependencyProperty searchProperty = DependencyProperty.Register("Search", typeof(Boolean),
          typeof(SiCStackArchiveOrderModel));

    /// <summary>
    /// Turned on by a Start or StartOrUpdate search step message and off by a Stop message.
    /// </summary>
    public Boolean Search
    {
      get
      {
        return (Boolean)GetValue(searchProperty);
      }
      set
      {
        SetValue(searchProperty, value);
      }
    }

    public static readonly DependencyProperty searchTextProperty = DependencyProperty.Register("SearchText", typeof(string),
    typeof(SiCStackArchiveOrderModel));

    public string SearchText
    {
      get
      {
        return (string)GetValue(searchTextProperty);
      }
      set
      {
        SetValue(searchTextProperty, value);
      }
    }
    #endregion Search search text

    #region texts for delete and restore button
    public static readonly DependencyProperty showDeleteTextProperty = DependencyProperty.Register("ShowDeleteText", typeof(string),
    typeof(SiCStackArchiveOrderModel));

    public string ShowDeleteText
    {
      get
      {
        return (string)GetValue(showDeleteTextProperty);
      }
      set
      {
        SetValue(showDeleteTextProperty, value);
      }
    }
    public static readonly DependencyProperty showRestoreTextProperty = DependencyProperty.Register("ShowRestoreText", typeof(string),
    typeof(SiCStackArchiveOrderModel));

    public string ShowRestoreText
    {
      get
      {
        return (string)GetValue(showRestoreTextProperty);
      }
      set
      {
        SetValue(showRestoreTextProperty, value);
      }
    }
    #endregion texts for delete and restore button

    #region Construction

    /// <summary>
    /// Static field initializers run before the static constructor, so the dependency properties
    /// and commands used here already exist when Instance first calls this.
    /// </summary>
    private SiCStackArchiveOrderModel()
    {
      // Newest orders first, assuming the row view models expose a Date property for the sort.
      ItemsView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Date",
        System.ComponentModel.ListSortDirection.Descending));

      _messageQueuePatientSearch = new SiCCommandQueue<SiSMessageGUIMenuData>();
      _messageQueuePatientSearch.ProcessCommand += messageQueuePatientSearch_ProcessCommand;

      // The lists are created after registration; a message only enqueues data, so the handler is
      // not expected to touch them during construction.
      RegisterMessages();
      _selectedView = new List<SiSStackOrderInfo>();
      _selectedThumbnail = new List<OrderThumbnail>();
      _previewThumbnailList = new List<OrderThumbnail>();
      // SetCurrentValue sets the starting value without replacing a binding or style value that
      // WPF may apply later.
      SetCurrentValue(restoreButtonSelectionClickTypeProperty, SiESelectionClickType.DoubleClick); // default
      SetCurrentValue(deleteButtonSelectionClickTypeProperty, SiESelectionClickType.SingleClick);  // default
    }

    #endregion Construction

    #endregion general members

    #region Commands
    private static readonly RoutedUICommand itemLeftClickedCommand =
      new RoutedUICommand("ItemLeftClicked", "ItemLeftClickedCommand", typeof(SiCStackArchiveOrderModel));

    public static RoutedUICommand ItemLeftClickedCommand
    {
      get
      {
        return itemLeftClickedCommand;
      }
    }

    private static readonly RoutedUICommand itemDeleteClickedCommand =
      new RoutedUICommand("ItemDeleteClicked", "ItemDeleteClickedCommand", typeof(SiCStackArchiveOrderModel));

    public static RoutedUICommand ItemDeleteClickedCommand
    {
      get
      {
        return itemDeleteClickedCommand;
      }
    }

    private static readonly RoutedUICommand itemRestoreClickedCommand =
      new RoutedUICommand("ItemRestoreClicked", "ItemRestoreClickedCommand", typeof(SiCStackArchiveOrderModel));

    public static RoutedUICommand ItemRestoreClickedCommand
    {
      get
      {
        return itemRestoreClickedCommand;
      }
    }

    private static readonly RoutedUICommand deselectionCommand =
      new RoutedUICommand("stackOrder", "DeselectionCommand", typeof(SiCStackArchiveOrderModel));

    public static RoutedUICommand DeselectionCommand
    {
      get
      {
        return deselectionCommand;
      }
    }
    #endregion

    #region command handling

    static SiCStackArchiveOrderModel()
    {
      // Class bindings apply to every DataGrid and Button in the application, and each handler is
      // a delegate bound to the single instance.
      CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                                  new CommandBinding(ItemLeftClickedCommand, Instance.DoItemLeftClickedCommand, Instance.CanDoItemLeftClickedCommand));
      CommandManager.RegisterClassCommandBinding(typeof(Button),
                                  new CommandBinding(ItemDeleteClickedCommand, Instance.DoItemDeleteClickedCommand, Instance.CanDoItemDeleteClickedCommand));
      CommandManager.RegisterClassCommandBinding(typeof(Button),
                                  new CommandBinding(ItemRestoreClickedCommand, Instance.DoItemRestoreClickedCommand, Instance.CanDoItemRestoreClickedCommand));
      CommandManager.RegisterClassCommandBinding(typeof(DataGrid),
                                  new CommandBinding(DeselectionCommand, Instance.DoDeselection, Instance.CanDeselection));
    }

    private void CanDoItemLeftClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      // Always allow command to be executed
      e.CanExecute = true;
    }

    /// <summary>
    /// CanExecute keeps its default of false when the parameter is not a
    /// SiCStackOrderInfoViewModel, so the button stays disabled.
    /// </summary>
    private void CanDoItemDeleteClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      SiCStackOrderInfoViewModel iv = e.Parameter as SiCStackOrderInfoViewModel;
      if (iv != null)
      {
        e.CanExecute = iv.DeleteButtonVM.IsEnabled;
      }
    }

    private void CanDoItemRestoreClickedCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      SiCStackOrderInfoViewModel iv = e.Parameter as SiCStackOrderInfoViewModel;
      if (iv != null)
      {
        e.CanExecute = iv.ArchiveButtonVM.IsEnabled;
      }
    }

    /// <summary>
    /// With an empty selection CanExecute stays false, so deselection is offered only while
    /// SelectedView holds at least one order.
    /// </summary>
    private void CanDeselection(object sender, CanExecuteRoutedEventArgs e)
    {
      if (SelectedView.Count > 0)
        e.CanExecute = true;
    }

    /// <summary>
    /// CommandBinding for the restore button of a list item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DoItemRestoreClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      // Sends the current selection tagged with the restore click type; the selection itself is
      // not re-read from the grid here.
      SendSelectedElements(RestoreButtonSelectionClickType);
    }

    /// <summary>
    /// CommandBinding for the delete button of a list item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DoItemDeleteClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      SendSelectedElements(DeleteButtonSelectionClickType);
    }

    /// <summary>
    /// CommandBinding for the left mouse click commands of a list item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DoItemLeftClickedCommand(object sender, ExecutedRoutedEventArgs e)
    {
      // The selection is read first so that both the message and the thumbnails reflect the grid's
      // current rows.
      SetSelectionView(sender);
      SendSelectedElements(SiESelectionClickType.SingleClick);
      UpdateThumbnails();
    }

    private void SetSelectionView(object sender)
    {
      // The sender is expected to be the DataGrid the class binding fired on; any other sender
      // gives null and leaves SelectedView unchanged.
      System.Collections.IList l = (sender as DataGrid)?.SelectedItems;
      if (l != null)
      {
        SelectedView.Clear();
        foreach (var order in l.OfType<SiCStackOrderInfoViewModel>())
        {
          // Disabled rows are skipped, so selecting only disabled rows leaves SelectedView empty
          // and the message carries no orders.
          if (order.IsEnabled)
          {
            var item = new SiSStackOrderInfo();
            item.m_sStackOrderID = order.StackOrderID;
            item.m_sStackPath = order.StackPath;
            item.isSelected = true;
            SelectedView.Add(item);
          }
        }
      }
    }

    /// <summary>
    /// Empties both the grid selection and SelectedView, then reports the now empty selection as a
    /// single click. The message is sent even when the sender is not a DataGrid.
    /// </summary>
    private void DoDeselection(object sender, ExecutedRoutedEventArgs e)
    {
      var l = (sender as DataGrid)?.SelectedItems;
      if (l != null)
      {
        l.Clear();
        SelectedView.Clear();
      }
      SendSelectedElements(SiESelectionClickType.SingleClick);
    }

    private void SendSelectedElements(SiESelectionClickType clickType)
    {
      SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData();

      // clicktype as defined by type
      message.selectionClickType = clickType;

      // set key
      message.selectionListKey = GuiElementKey;


      // Example: two enabled selected rows put both orders in aStackOrderInfo; with none selected,
      // aStackOrderInfo stays unset and an empty aStackJobInfo list is sent instead.
      if (SelectedView.Count > 0)
      {
        message.aStackOrderInfo = SelectedView;
      }
      else
      {
        message.aStackJobInfo = new List<SiSStackJobInfo>();
      }

      // transfer work to managers
      SiCSelectionListManager.Instance.Send(message);
    }
    #endregion command handling


    /// <summary>
    /// Builds a row view model for new list data; the second Update argument is always true here.
    /// </summary>
    protected override SiCStackOrderInfoViewModel CreateItemModel(SiSStackOrderInfo info)
    {
      var item = new SiCStackOrderInfoViewModel();
      item.Update(info, true);
      return item;
    }

    #region SiIMonolithicList

    /// <summary>
    /// Linear search by stack order ID over ItemsCollection; returns null when no row matches,
    /// which lets the base class treat the info as new.
    /// </summary>
    protected override SiCStackOrderInfoViewModel GetItemModel(SiSStackOrderInfo info)
    {
      foreach (var item in ItemsCollection)
      {
        if (info.m_sStackOrderID.Equals(item.StackOrderID))
          return item;
      }
      return null;
    }

    /// <summary>
    /// After removing, the selection and the view's current item are reset, but SelectedThumbnail
    /// is not rebuilt here.
    /// </summary>
    public override bool RemoveItem(SiSListItemInfoBase info)
    {
      var retVal = base.RemoveItem(info);
      SelectedView.Clear();
      ItemsView.MoveCurrentTo(null);
      return retVal;
    }

    /// <summary>
    /// After the three lists are emptied, UpdateThumbnails assigns a new empty list so bindings to
    /// SelectedThumbnail are notified.
    /// </summary>
    public override void ClearItems()
    {
      base.ClearItems();
      SelectedView.Clear();
      SelectedThumbnail.Clear();
      PreviewThumbnailList.Clear();
      UpdateThumbnails();
    }

    private void UpdateContent()
    {
      string currentStackOrderID = string.Empty;
      // The lambda captures currentStackOrderID, so each FindIndex call compares against the ID
      // set in the current loop pass; an empty or whitespace ID never matches.
      var predicateFindCurrentStackOrder = new System.Predicate<OrderThumbnail>(currentThumbnail => !string.IsNullOrWhiteSpace(currentStackOrderID) && currentStackOrderID == currentThumbnail.StackOrderId);
      foreach (var item in ItemsCollection)
      {
        // Rows without a thumbnail GUID, or with the ignore template, are skipped; entries already
        // in PreviewThumbnailList for orders no longer listed are kept.
        if (!string.IsNullOrEmpty(item.GUIDStackThumbnail) && !SiSStringTemplates.IsIgnore(item.GUIDStackThumbnail))
        {
          var thumbnail = new OrderThumbnail();
          currentStackOrderID = thumbnail.StackOrderId = item.StackOrderID;
          thumbnail.ThumbnailID = item.GUIDStackThumbnail;
          // there is the case that the thumbnailID does not yet exist, so it is re-loaded
          var index = PreviewThumbnailList.FindIndex(predicateFindCurrentStackOrder);
          // Example: with {A, t1} stored, row A with t2 replaces that entry, row A with t1 changes
          // nothing, and row B is appended.
          if (index == -1)
          {
            // new
            PreviewThumbnailList.Add(thumbnail);
          }
          else if (PreviewThumbnailList[index].ThumbnailID != thumbnail.ThumbnailID)
          {
            // update
            PreviewThumbnailList[index] = thumbnail;
          }
        }
      }
    }

    /// <summary>
    /// For each selected order only the first preview entry with the same ID is used, so orders
    /// without a preview add nothing and the result can be shorter than SelectedView. The result
    /// keeps SelectedView's order.
    /// </summary>
    private void UpdateThumbnails()
    {
      var thumbnails = new List<OrderThumbnail>();
      foreach (var view in SelectedView)
      {
        foreach (var thumbnailItem in PreviewThumbnailList)
        {
          if (string.Equals(thumbnailItem.StackOrderId, view.m_sStackOrderID))
          {
            var thumbnail = new OrderThumbnail();
            thumbnail.StackOrderId = thumbnailItem.StackOrderId;
            // A new brush is created from the thumbnail ID on every rebuild; PreviewThumbnailList
            // itself stores only IDs.
            thumbnail.PreviewThumbnail = Helpers.SiCGuidToImageBrushHelper.GetImageBrushFromGuid(thumbnailItem.ThumbnailID);
            thumbnails.Add(thumbnail);
            break;
          }
        }
      }
      SelectedThumbnail = thumbnails;
    }

    private void RegisterMessages()
    {
      // Subscribes to level 2 step menu messages; every such message reaches the queue, not only
      // search ones.
      VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(VelleVan.SiCAPIMessageGUIStepMenuLevel2)).Register(
        (VelleVan.SiCAPIMessageHandler<SiSMessageGUIMenuData>.MsgDelegate)SiCStackArchiveOrderModel_MessageArrived);
    }

    private void SiCStackArchiveOrderModel_MessageArrived(SiSMessageGUIMenuData data)
    {
      // Only enqueues the message; the search state changes in the queue's ProcessCommand handler.
      _messageQueuePatientSearch.Enqueue(data);
    }

    private void messageQueuePatientSearch_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIMenuData> e)
    {
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }

      // When this setting is off, queued messages are consumed with no effect on the search state.
      if (SiCConfigurationManager.Instance.Configuration.StackDataConfiguration.EnableMessageQueuePatientSearch)
      {
        SiSMessageGUIMenuData data = e.Data;
        if (data != null)
        {
          List<SiSMenuItem> items = data.items;
          if (items != null)
          {
            foreach (var item in items)
            {
              // Only search step items are used; other menu functions in the same message are
              // ignored.
              if (item.eMenuItemFunction.Equals(SiEMenuItemFunction.SearchStep))
              {
                if (item.eMsgAction.Equals(SiEMessageAction.Start) ||
                  item.eMsgAction.Equals(SiEMessageAction.StartOrUpdate))
                {
                  Search = true;
                  // The menu key is remembered only when real search text arrives, so a Start
                  // without text keeps the earlier key.
                  if (item.sData != null && !SiSStringTemplates.IsIgnore(item.sData))
                  {
                    SetCurrentValue(searchTextProperty, item.sData);
                    _searchPatientStepMenuKey = e.Data.menuKey;
                  }
                }
                else if (item.eMsgAction.Equals(SiEMessageAction.Stop))
                {
                  // An item-level Stop clears the search whatever the message's menu key is.
                  SetCurrentValue(searchProperty, false);
                  SetCurrentValue(searchTextProperty, String.Empty);
                }
              }
            }
          }
          // A message-level Stop clears the search only when it comes from the menu that set the
          // text, and then the stored key is dropped.
          if (e.Data.eMsgAction.Equals(SiEMessageAction.Stop) && e.Data.menuKey.Equals(_searchPatientStepMenuKey))
          {
            SetCurrentValue(searchTextProperty, String.Empty);
            SetCurrentValue(searchProperty, false);
            _searchPatientStepMenuKey = null;
          }

          // Makes WPF ask the CanExecute handlers again, since the search state may have changed
          // outside any input event.
          CommandManager.InvalidateRequerySuggested();
        }
      }
    }

    /// <summary>
    /// Nothing needs to be prepared before a list update begins.
    /// </summary>
    public void ListUpdateStarted()
    {
    }

    public void ListUpdateCompleted()
    {
      // UpdateContent runs first so that new or changed thumbnail IDs are in place before the
      // selected thumbnails are rebuilt from them.
      UpdateContent();
      UpdateThumbnails();
    }
    #endregion
  }
}
