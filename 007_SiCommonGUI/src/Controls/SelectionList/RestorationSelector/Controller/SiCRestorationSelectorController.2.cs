using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.BackgroundExtensions.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller
{
  /// <summary>
  /// This controller is the single point to prepare all restoration elements to display on the dockbar.
  /// Among others there are also a view, a bridge container view and a notificationlist.
  /// </summary>
  public class SiCRestorationSelectorController
  {
    /// <summary>
    /// Created eagerly on first touch of the type, so the handlers wired in the constructor are
    /// attached exactly once for the whole program.
    /// </summary>
    private static readonly SiCRestorationSelectorController _instance = new SiCRestorationSelectorController();

    /// <summary>
    /// single point of controller
    /// </summary>
    public static SiCRestorationSelectorController Instance => _instance;

    private readonly SiCRestorationElementSelectorModel restorationElementsModel =
      new SiCRestorationElementSelectorModel();

    /// <summary>
    /// Groups use a custom group description and items sort ascending with no property name, so
    /// ordering relies on the items' own comparison.
    /// </summary>
    private readonly CollectionViewSource extendedRestorationSelectorViewSource =
      new CollectionViewSource
      {
        GroupDescriptions = {new SiCExtendedRestorationSelectorGroupDescription()},
        SortDescriptions = {new SortDescription {Direction = ListSortDirection.Ascending}}
      };

    private readonly SiCRestorationElementNotificationModel notifications = new SiCRestorationElementNotificationModel();

    private readonly SiCRestorationElementWorkindicatorModel workindicators =
      new SiCRestorationElementWorkindicatorModel();

    /// <summary>
    /// simple relay command for flyout interaction
    /// </summary>
    private SiCRelayCommand _showFlyOut;

    private SiCRestorationSelectorController()
    {
      // Item add or remove goes through ModelUpdated, while IsVisible and SelectedElementId come
      // through PropertyChanged; both paths end in UpdateTransformationManager or the flyout
      // state.
      RestorationElementsModel.ModelUpdated += RestorationElementSelectorModelUpdated;
      RestorationElementsModel.PropertyChanged += RestorationElementsModel_PropertyChanged;
    }

    /// <summary>
    /// Ends <see cref="SiCAPIPerformanceProbe"/> and resets the <see cref="SiCRestorationElementSelectorModel.UserClickedElementId"/> property
    /// </summary>
    private void EndPerfProbeMeasurement()
    {
      // user has clicked an element and now the detail view is shown
      // (probably between controller and gui there are other steps that have to be taken)
      string restorationElementId = restorationElementsModel.UserClickedElementId;
      // An empty id means no click is being timed, so nothing is ended.
      if (string.IsNullOrEmpty(restorationElementId))
      {
        return;
      }

      // reset property to avoid multiple 'End' calls for the same element during a transformation
      restorationElementsModel.UserClickedElementId = string.Empty;

      // show or ignore the probe...
      bool showProbe = true;
      // showProbe is always true here, so only the End branch runs.
      using (SiCPPIdAPI ppid = new SiCPPIdAPI())
      {
        if (showProbe)
        {
          SiCAPIPerformanceProbe.End(ppid.Grp("Interaction").Id("Change active element").RE(restorationElementId)
            .ToString(), true);
        }
        else
        {
          SiCAPIPerformanceProbe.Ignore(ppid.Grp("Interaction").Id("Change active element")
            .RE(restorationElementId).ToString());
        }
      }
    }

    private void RestorationElementsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case nameof(SiCRestorationElementSelectorModel.IsVisible):
          UpdateTransformationManager();
          break;

        // Any change of the selected element closes the flyout, even when no probe is running.
        case nameof(SiCRestorationElementSelectorModel.SelectedElementId):
          {
            // check if perf probe measurement has to be ended
            if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled &&
                !string.IsNullOrEmpty(RestorationElementsModel.SelectedElementId) &&
                !string.IsNullOrEmpty(RestorationElementsModel.UserClickedElementId))
            {
              EndPerfProbeMeasurement();
            }

            restorationElementsModel.IsFlyoutVisible = false;
            break;
          }
      }
    }

    /// <summary>
    /// Handles update of <see cref="SiCRestorationElementSelectorModel"/> and calls update of TransformationManager
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RestorationElementSelectorModelUpdated(object sender, EventArgs e)
    {
      // new item added or removed -> trigger a recalculation of the dockbar transformation!
      UpdateTransformationManager();
    }

    /// <summary>
    /// Merges two ObservableCollections
    /// </summary>
    /// <param name="destination">first merge list of restoration selector items</param>
    /// <param name="source">seoncd merge list of restoration selector items</param>
    public void ReplaceLists(ObservableCollection<object> destination, ReadOnlyObservableCollection<object> source)
    {
      if (destination == null || source == null)
      {
        return;
      }

      // Walks backwards so RemoveAt does not shift items not yet visited. Example: destination
      // [a,b,c], source [c,d] removes b then a, leaving [c], and the second loop appends d.
      for (int i = destination.Count - 1; i >= 0; i--)
      {
        if (!source.Contains(destination[i]))
        {
          destination.RemoveAt(i);
        }
      }

      // Items already present keep their position; only missing ones are appended, so the order
      // can differ from the source.
      foreach (object o in source)
      {
        if (!destination.Contains(o))
        {
          destination.Add(o);
        }
      }
    }

    /// <summary>
    /// When the flyout is opened the dockbar needs to be transformed as if a restorationelement was selected.
    /// For this case we get the restauration items that are supose to be displayed in the flyout from the restorationCollection,
    /// using the SelectedBridgeId and create an entry the the <see cref="ExtendedRestorationSelectorViewSource"/> holding information 
    /// about the items.
    /// </summary>
    private void UpdateTransformationManager()
    {
      // Both a bridge and an element must be selected to fill the flyout; every other branch only
      // resets the extended background.
      if (!string.IsNullOrEmpty(RestorationElementsModel.SelectedBridgeId) &&
          !string.IsNullOrEmpty(RestorationElementsModel.SelectedElementId))
      {
        ReadOnlyObservableCollection<object> items = null;
        ObservableCollection<object> destinationItems = null;

        // Any other Source, including null, is replaced by a new collection so later Clear and
        // merge calls have a target.
        if (ExtendedRestorationSelectorViewSource.Source is ObservableCollection<object>)
        {
          destinationItems = ExtendedRestorationSelectorViewSource.Source as ObservableCollection<object>;
        }
        else
        {
          ExtendedRestorationSelectorViewSource.Source = destinationItems = new ObservableCollection<object>();
        }

        var containerFound = false;
        foreach (object obj in DockbarRestorationSelectorView.Groups)
        {
          var group = obj as CollectionViewGroup;
          // Only the group whose name equals the selected bridge id is used.
          if (group == null || !Equals(@group.Name, RestorationElementsModel.SelectedBridgeId))
          {
            continue;
          }
          items = group.Items;

          var selectedElementContained = false;
          var bridgeContainerIsEnabled = false;
          if (items != null)
          {
            // The hard cast throws if a group holds an item of another type.
            foreach (SiCRestorationElementSelectorInfoComparableViewModel item in items)
            {
              if (item.RestorationElementID == RestorationElementsModel.SelectedElementId)
              {
                selectedElementContained = true;
              }

              if (item.IsEnabled)
              {
                bridgeContainerIsEnabled = true;
              }
            }
          }

          // The third operand repeats the group-name check already made above, so in practice the
          // group is taken when it holds the selected element, when bridge and element ids are
          // equal, or when any item is enabled.
          if (selectedElementContained ||
              RestorationElementsModel.SelectedBridgeId == restorationElementsModel.SelectedElementId ||
              (Equals(@group.Name, RestorationElementsModel.SelectedBridgeId) && bridgeContainerIsEnabled))
          {
            ReplaceLists(destinationItems, items);
            ValidateRestorationExtensionVisibility(items);
            containerFound = true;
            // Returns at the first matching group, so containerFound is never true at the check
            // below.
            return;
          }
        }

        // No matching group: the flyout list is emptied so stale bridge items are not shown.
        if (!containerFound && destinationItems != null)
        {
          destinationItems.Clear();
        }
        ValidateRestorationExtensionVisibility(null);
      }
      else if (!string.IsNullOrEmpty(Instance.RestorationElementsModel.SelectedElementId))
      {
        // Only the entry matching the selected element matters; container and bridge elements
        // leave the loop and fall through to the reset below.
        foreach (SiISelectionListItem selectableItem in Instance.restorationElementsModel.SelectedItems)
        {
          if (selectableItem is SiCRestorationElementSelectorInfoViewModel item)
          {
            if (item.RestorationElementID != Instance.RestorationElementsModel.SelectedElementId)
            {
              continue;
            }

            if (SiCRestorationElementHelper.IsContainerElement(item.ToothNumber, item.Type))
            {
              break;
            }

            if (SiCRestorationElementHelper.IsBridgeElement(
              item.RestorationElementID,
                item.BridgeID))
            {
              break;
            }

            // Runs the reset here, then returns only when the bridge is selected; otherwise it
            // breaks out and the reset runs again below.
            ValidateRestorationExtensionVisibility(null);
            if (!item.IsBridgeSelected)
            {
              break;
            }

            return;
          }
        }

        ValidateRestorationExtensionVisibility(null);
      }
      else if (string.IsNullOrEmpty(Instance.RestorationElementsModel.SelectedBridgeId))
      {
        ValidateRestorationExtensionVisibility(null);
      }
      else
      {
        // selecting a container restoration element (bridge marker element) should not open
        // the extended background, but reset the TransformationManager to nominal view
        ValidateRestorationExtensionVisibility(null);
      }
    }

    /// <summary>
    /// This is connected to the flyout visible lifecycle,
    /// To show the items we back them up to the extended rest. sel. view source. Otherwise we clear this source.
    /// </summary>
    /// <param name="items"></param>
    private void ValidateRestorationExtensionVisibility(ReadOnlyObservableCollection<object> items)
    {
      //check if tab flyouts visible, remove we in any case
      if (!Instance.RestorationElementsModel.IsVisible)
      {
        // While the selector is hidden any pending wish is withdrawn, regardless of items.
        SiCBackgroundExtensionController.Instance.RemoveWish(this);
        return;
      }

      SiEBackgroundExtensionBottomWish bcw = SiEBackgroundExtensionBottomWish.DoNothing;

      if (items == null || items.Count == 0)
      {
        // The result is only used for its side effect of resetting a container's transformation to
        // Nothing; the wish is then removed, not set.
        bcw = ValidateVisibilityOnContainerElements(false);

        if (ExtendedRestorationSelectorViewSource.Source is ObservableCollection<object>)
        {
          (ExtendedRestorationSelectorViewSource.Source as ObservableCollection<object>)?.Clear();
        }

        SiCBackgroundExtensionController.Instance.RemoveWish(this);
        return;
      }

      foreach (object o in items)
      {
        var item = o as SiCRestorationElementSelectorInfoViewModel;
        if (item == null)
        {
          continue;
        }

        // Membership in the hidden list forces Close but does not stop the loop, so a later item
        // can still turn it into Open.
        bool isTransformable = CheckIsInHiddenList(item);

        if (isTransformable)
        {
          bcw = SiEBackgroundExtensionBottomWish.Close;
        }
        else if (item.ExtendedDockBarTransformation == SiEExtendedDockBarTransformation.Open)
        {
          bcw = SiEBackgroundExtensionBottomWish.Open;
          // Open wins over everything and stops the scan.
          break;
        }
        else if (item.ExtendedDockBarTransformation == SiEExtendedDockBarTransformation.Close)
        {
          bcw = SiEBackgroundExtensionBottomWish.Close;
          if (ExtendedRestorationSelectorViewSource.Source is ObservableCollection<object>)
          {
            (ExtendedRestorationSelectorViewSource.Source as ObservableCollection<object>)?.Clear();
          }
          break;
        }

        // Falls back to the container items only while nothing has been decided yet.
        if (bcw == SiEBackgroundExtensionBottomWish.DoNothing)
        {
          bcw = ValidateVisibilityOnContainerElements(true);
        }
      }

      SiCBackgroundExtensionController.Instance.SetWish(this, bcw);
    }

    private bool CheckIsInHiddenList(SiCRestorationElementSelectorInfoViewModel item)
    {
      // True if any hidden group is named after the item's bridge or holds an item of the same
      // bridge; empty groups never match because the loop does not run.
      foreach (CollectionViewGroup c in FluentHiddenDockbarRestorationSelectorView.Groups)
      {
        // A null group makes the bound null, the comparison false, and the group is skipped.
        for (var i = 0; i < (c?.ItemCount);i++)
        {
          {
            var bridgeViewModel = c.Items[i] as SiCRestorationElementSelectorInfoComparableViewModel;
            if (c.Name.Equals(item.BridgeID) || (bridgeViewModel?.BridgeID != null && bridgeViewModel.BridgeID.Equals(item.BridgeID)))
            {
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Takes the first container item carrying an Open or Close request and resets it to Nothing,
    /// so each request is used once. With false every container is a candidate; with true only one
    /// whose id equals the selected element or bridge.
    /// </summary>
    private SiEBackgroundExtensionBottomWish ValidateVisibilityOnContainerElements(bool checkElementIdMatch)
    {
      SiEBackgroundExtensionBottomWish bcw = SiEBackgroundExtensionBottomWish.DoNothing;

      var match = false;
      foreach (object bridgeContainerItemObject in RestorationElementsModel.ContainerItems)
      {
        var bridgeContainerItem = bridgeContainerItemObject as SiCRestorationElementSelectorInfoViewModel;
        if (bridgeContainerItem == null)
        {
          continue;
        }
        if (checkElementIdMatch)
        {
          match = bridgeContainerItem.RestorationElementID == RestorationElementsModel.SelectedElementId ||
                  bridgeContainerItem.RestorationElementID == RestorationElementsModel.SelectedBridgeId;
        }
        if ((checkElementIdMatch && match) || !checkElementIdMatch)
        {
          switch (bridgeContainerItem.ExtendedDockBarTransformation)
          {
            case SiEExtendedDockBarTransformation.Open:
              bcw = SiEBackgroundExtensionBottomWish.Open;
              bridgeContainerItem.ExtendedDockBarTransformation = SiEExtendedDockBarTransformation.Nothing;
              break;

            case SiEExtendedDockBarTransformation.Close:
              bcw = SiEBackgroundExtensionBottomWish.Close;
              bridgeContainerItem.ExtendedDockBarTransformation = SiEExtendedDockBarTransformation.Nothing;
              break;

            // Items with no request are skipped and the search goes on.
            default:
              continue;
          }

          break;
        }
      }
      return bcw;
    }

    /// <summary>
    /// Selector model holding all restoration elements for the extended selector mode
    /// </summary>
    public SiCRestorationElementSelectorModel RestorationElementsModel => restorationElementsModel;

    /// <summary>
    /// List view of all visible <see cref="SiISelectionListItem"/> of the <see cref="RestorationElementsModel"/>
    /// </summary>
    public ListCollectionView DockbarRestorationSelectorView => restorationElementsModel.VisibleItems;

    /// <summary>
    /// Holds all restoration elements fluent.
    /// </summary>
    public ListCollectionView FluentDockbarRestorationSelectorView => restorationElementsModel.FluentVisibleItems;

    public ListCollectionView FluentHiddenDockbarRestorationSelectorView => restorationElementsModel.HiddenItems;

    /// <summary>
    /// Holds all visible bridge restoration elements of the <see cref="RestorationElementsModel"/>
    /// </summary>
    public CollectionViewSource ExtendedRestorationSelectorViewSource => extendedRestorationSelectorViewSource;

    /// <summary>
    /// List view of all container 
    /// </summary>
    public ListCollectionView BridgeContainerView => restorationElementsModel.ContainerItems;

    /// <summary>
    /// Contains only notifications for restoration in <see cref="SiCRestorationElementSelectorInfoViewModel"/> list
    /// </summary>
    public static SiCRestorationElementNotificationModel Notifications => Instance.notifications;

    /// <summary>
    /// Contains all workindicators for restoration in <see cref="SiCRestorationElementSelectorInfoViewModel"/> list
    /// </summary>
    public static SiCRestorationElementWorkindicatorModel Workindicators => Instance.workindicators;

    /// <summary>
    /// Command to call in case the flyout should be opened
    /// </summary>
    public SiCRelayCommand ShowFlyOut
    {
      get
      {
        // Created on first access and reused afterwards.
        return _showFlyOut ?? (_showFlyOut = new SiCRelayCommand(doShowFlyout));
      }
    }

    private void doShowFlyout(object obj)
    {
      restorationElementsModel.IsFlyoutVisible = true;
    }
  }
}
