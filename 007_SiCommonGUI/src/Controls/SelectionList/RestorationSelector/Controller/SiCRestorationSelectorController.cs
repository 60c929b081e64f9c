/*
 * Keeps the dockbar's extended restoration list and the bottom background extension in step with
 * the selected bridge and element of one shared restoration-element model. The private constructor
 * builds the extended CollectionViewSource, adding an extra ElementLayer sort in lab mode, and
 * subscribes to the model's events. ModelUpdated and an IsVisible change both run
 * UpdateTransformationManager. That method finds the view group whose name equals the selected
 * bridge id, mirrors its items into the extended source with ReplaceLists, and then calls
 * ValidateRestorationExtensionVisibility. That call turns item and container transformation flags
 * into an Open, Close or DoNothing wish for SiCBackgroundExtensionController, or removes the wish
 * when the model is hidden or no list applies. Outside lab mode the extended view also gets a
 * custom sort built on the bridge sorter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;

using VelleVan;
using VelleVan.Application.Commands;
using VelleVan.Consts;

using VelleVan.Interfaces;
using SiCommonGUI.ApplicationGatewayInterfaces;
using SiCommonGUI.Controls.BackgroundExtensions.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Commands;

using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.Commands;
using FenraNo.CustomControls.ToothSelector;
using SiCommonGUI.Controls.SelectionList.ToothSelector;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.CustomControls.ToothSelector.Model;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller
{
    public class SiCRestorationSelectorController : INotifyPropertyChanged
    {

        #region private fields

        /// <summary>
        /// Orders teeth for the extended view's custom sort outside lab mode; its IsMultiQuadrant
        /// flag is set from the current bridge's items before each new comparer is installed.
        /// </summary>
        private SiCBridgeSorter _bridgesorter = new SiCBridgeSorter();

        #endregion

        #region singleton
        /// <summary>
        /// Created eagerly by the static initializer, so the private constructor and its event
        /// subscriptions run only once.
        /// </summary>
        private static readonly SiCRestorationSelectorController _instance = new SiCRestorationSelectorController();

        public static SiCRestorationSelectorController Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion
        /// <summary>
        /// Lab mode is read once here, so the sort setup of the extended source stays fixed for the
        /// singleton's lifetime even if the display mode changes later.
        /// </summary>
        private SiCRestorationSelectorController()
        {
            restorationElementsModel = new SiCRestorationElementSelectorModel();
            if (IsInLabMode())
            {
                extendedRestorationSelectorViewSource = new CollectionViewSource();
                extendedRestorationSelectorViewSource.GroupDescriptions.Add(new SiCExtendedRestorationSelectorGroupDescription());
                extendedRestorationSelectorViewSource.SortDescriptions.Add(new SortDescription { Direction = ListSortDirection.Ascending });
                // Lab mode adds a second key so items within a group are also ordered by
                // ElementLayer.
                extendedRestorationSelectorViewSource.SortDescriptions.Add(new SortDescription { PropertyName = "ElementLayer", Direction = ListSortDirection.Ascending });
            }
            else
            {
                extendedRestorationSelectorViewSource = new CollectionViewSource();
                extendedRestorationSelectorViewSource.GroupDescriptions.Add(new SiCExtendedRestorationSelectorGroupDescription());
                extendedRestorationSelectorViewSource.SortDescriptions.Add(new SortDescription { Direction = ListSortDirection.Ascending });
            }

            notifications = new SiCRestorationElementNotificationModel();
            workindicators = new SiCRestorationElementWorkindicatorModel();

            // ModelUpdated always re-runs the full selection and extension evaluation; property
            // changes are filtered first in RestorationElementsModel_PropertyChanged.
            RestorationElementsModel.ModelUpdated += RestorationElementSelectorModelUpdated;
            RestorationElementsModel.PropertyChanged += RestorationElementsModel_PropertyChanged;
            // Empty placeholder so ExtendedRestorationSelectorViewSourceView is non-null until a
            // non-lab update replaces it with the source's live view.
            _extendedRestorationSelectorViewSourceView = new ListCollectionView(new ObservableCollection<object>());
        }

        /// <summary>
        /// Ends the performance probe for the element the user clicked. The clicked id is cleared
        /// before the probe ends, so a later SelectedElementId change finds nothing pending and
        /// does not end the same probe twice.
        /// </summary>
        private void EndPerfProbeMeasurement()
        {
            string UserClickedElementId = restorationElementsModel.UserClickedElementId;
            if (!string.IsNullOrEmpty(UserClickedElementId))
            {
                restorationElementsModel.UserClickedElementId = string.Empty;
                // The id builder is disposable, so it is released as soon as the probe id string
                // has been taken from it.
                using (VelleVan.SiCPPIdAPI ppIdapi = new VelleVan.SiCPPIdAPI())
                {
                    var probeId = ppIdapi.Grp("Interaction").Id("Change active element").RE(UserClickedElementId);
                    SiCAPIPerformanceProbe.End(probeId.ToString(), true);
                }
            }
        }

        /// <summary>
        /// Only two model properties matter: a new selected element ends a pending click probe and
        /// closes the flyout, and a visibility change re-evaluates the extension.
        /// </summary>
        private void RestorationElementsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedElementId":
                    // Nothing is measured unless probing is on and both a selected id and a
                    // user-clicked id are present.
                    if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled && !string.IsNullOrEmpty(RestorationElementsModel.SelectedElementId) && !string.IsNullOrEmpty(RestorationElementsModel.UserClickedElementId))
                    {
                        EndPerfProbeMeasurement();
                    }
                    // Any selection change hides the flyout, whether or not a probe was ended.
                    restorationElementsModel.IsFlyoutVisible = false;
                    break;
                case "IsVisible":
                    UpdateTransformationManager();
                    break;
                default:
                    break;
            }
        }
        #region model events

        void RestorationElementSelectorModelUpdated(object sender, EventArgs e)
        {
            UpdateTransformationManager();
        }

        /// <summary>
        /// Makes destination hold the same items as source by individual removes and adds, so bound
        /// views get item-level notifications instead of a rebuilt collection. Example: destination
        /// [A,B,C] and source [B,D]: the backward pass removes C then A, leaving [B], and the
        /// forward pass appends D, giving [B,D]. Kept items keep their order, new ones go to the
        /// end, and the view's sorting reorders them. An item repeated in source is added once.
        /// Nothing happens if either argument is null.
        /// </summary>
        public void ReplaceLists(ObservableCollection<object> destination, ReadOnlyObservableCollection<object> source)
        {
            if (destination != null && source != null)
            {
                // Walking backwards keeps RemoveAt from shifting indices that are still to be
                // visited.
                for (int i = destination.Count - 1; i >= 0; i--)
                {
                    if (!source.Contains(destination[i]))
                    {
                        destination.RemoveAt(i);
                    }
                }
                foreach (var item in source)
                {
                    if (!destination.Contains(item))
                    {
                        destination.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles three cases: both a bridge id and an element id are selected, only an element id
        /// is selected, or neither. In the first case the bridge's group in the dockbar view
        /// supplies the items. Other paths end by calling ValidateRestorationExtensionVisibility
        /// with null, which removes this controller's wish and, when the model is visible, clears
        /// the extended list.
        /// </summary>
        private void UpdateTransformationManager()
        {
            if (!string.IsNullOrEmpty(RestorationElementsModel.SelectedBridgeId) && !string.IsNullOrEmpty(RestorationElementsModel.SelectedElementId))
            {
                //The user at least selected a bridge
                ReadOnlyObservableCollection<object> imagelist = null;
                ObservableCollection<object> items = null;
                #region updateview

                //update the extension collection view
                if (ExtendedRestorationSelectorViewSource.Source is ObservableCollection<object>)
                {
                    items = ExtendedRestorationSelectorViewSource.Source as ObservableCollection<object>;
                }
                else
                {
                    ExtendedRestorationSelectorViewSource.Source = items = new ObservableCollection<object>();
                }

                #endregion
                bool bridgeFound = false;

                // The group whose Name equals SelectedBridgeId holds that bridge's elements.
                foreach (var group in DockbarRestorationSelectorView.Groups)
                {
                    CollectionViewGroup cvg = group as CollectionViewGroup;
                    if (cvg != null && Equals(cvg.Name, RestorationElementsModel.SelectedBridgeId))
                    {
                        imagelist = cvg.Items;
                        bool restorationelementIsInList = false;
                        bool restorationfound = false;
                        bool showExtension = false;
                        if (imagelist != null)
                        {
                            // Each item in the group must be the comparable view model, because
                            // the foreach casts every element to that type.
                            foreach (SiCRestorationElementSelectorInfoComparableViewModel listitem in imagelist)
                            {
                                if (listitem.RestorationElementID == RestorationElementsModel.SelectedElementId)
                                {
                                    restorationelementIsInList = true;
                                }
                                if (listitem.IsEnabled)
                                {
                                    restorationfound = true;
                                }
                                // An item whose element id does not contain its bridge id counts
                                // as a member element rather than the bridge itself; an enabled
                                // member not flagged close allows the extension in lab mode.
                                if (!listitem.RestorationElementID.Contains(listitem.BridgeID) && listitem.IsEnabled && listitem.ExtendedDockBarTransformation != SiEExtendedDockBarTransformation.close)
                                {
                                    showExtension = true;
                                }
                            }
                        }

                        // The bridge's items are used when the selected element is in the group,
                        // when the bridge itself is the selected element, or when the group has
                        // any enabled item; the last test comes down to restorationfound because
                        // this group's name already matched.
                        if (restorationelementIsInList
                            || RestorationElementsModel.SelectedBridgeId == restorationElementsModel.SelectedElementId
                            || Equals(cvg.Name, RestorationElementsModel.SelectedBridgeId) & restorationfound)
                        {
                            ReplaceLists(items, imagelist);
                            bridgeFound = true;

                            // In lab mode, a bridge without an enabled member that is not flagged
                            // close takes the null path, which removes the wish and, if visible,
                            // clears the list just filled by ReplaceLists.
                            if (IsInLabMode() && !showExtension)
                            {
                                ValidateRestorationExtensionVisibility(null);
                                return;
                            }
                            ValidateRestorationExtensionVisibility(imagelist);
                            if (!IsInLabMode())
                            {
                                // Outside lab mode the source's live view replaces the
                                // placeholder, and a new comparer is installed on every update.
                                _extendedRestorationSelectorViewSourceView = (ListCollectionView)ExtendedRestorationSelectorViewSource.View;
                                // The bridge's quadrant span is stored on the sorter before
                                // CustomSort is assigned, and assigning CustomSort is what
                                // re-sorts the view.
                                _bridgesorter.IsMultiQuadrant = IsMultiQuadrantBridge(imagelist);
                                // The sorter sees only the tooth number and whether the item is a
                                // visual connector; both x and y must be the comparable view
                                // model.
                                _extendedRestorationSelectorViewSourceView.CustomSort =
                                Comparer<object>.Create((x, y) => _bridgesorter.Compare(
                                   new SiCToothSelectorController.SiCRestorationElementInfo { ToothNumber = ((SiCRestorationElementSelectorInfoComparableViewModel)x).ToothNumber, IsConnector = (((SiCRestorationElementSelectorInfoComparableViewModel)x).Type == EInterfaceRestorationType.VisualConnectorId) },
                                   new SiCToothSelectorController.SiCRestorationElementInfo { ToothNumber = ((SiCRestorationElementSelectorInfoComparableViewModel)y).ToothNumber, IsConnector = (((SiCRestorationElementSelectorInfoComparableViewModel)y).Type == EInterfaceRestorationType.VisualConnectorId) }));
                            }
                            // Raised in both modes so bindings re-read the view property; in lab
                            // mode, unless a non-lab update ran earlier, it still returns the
                            // empty placeholder.
                            OnPropertyChanged("ExtendedRestorationSelectorViewSourceView");
                            return;
                        }
                    }
                }
                if (!bridgeFound && items != null)
                {
                    // No group matched the selected bridge, so the previous bridge's items are
                    // removed from the extended list.
                    items.Clear();
                }
                ValidateRestorationExtensionVisibility(null);
                return;
            }
            // An element id is selected without a bridge id: the loop looks only at the selected
            // element's own entry in SelectedItems.
            if (!string.IsNullOrEmpty(Instance.RestorationElementsModel.SelectedElementId))
            {
                foreach (var item in Instance.restorationElementsModel.SelectedItems)
                {
                    SiCRestorationElementSelectorInfoViewModel model = item as SiCRestorationElementSelectorInfoViewModel;
                    if (model == null || model.RestorationElementID != Instance.RestorationElementsModel.SelectedElementId) continue;
                    // Container and bridge elements leave the loop before the first validation;
                    // the call after the loop still runs for them.
                    if (SiCRestorationElementHelper.IsContainerElement(model.ToothNumber, model.Type))
                    {
                        break;
                    }
                    else if (SiCRestorationElementHelper.IsBridgeElement(model.RestorationElementID, model.BridgeID))
                    {
                        break;
                    }
                    ValidateRestorationExtensionVisibility(null);
                    // A plain element whose bridge is selected returns after one validation;
                    // otherwise the call after the loop runs it a second time.
                    if (model.IsBridgeSelected)
                    {
                        return;
                    }
                    break;
                }
                ValidateRestorationExtensionVisibility(null);
                return;
            }
            // Reached only when no element id is selected, so either a bridge id alone or nothing
            // is selected; both end on the null path.
            if (!string.IsNullOrEmpty(Instance.RestorationElementsModel.SelectedBridgeId))
            {
                ValidateRestorationExtensionVisibility(null);
                return;
            }
            ValidateRestorationExtensionVisibility(null);
            return;
        }

        /// <summary>
        /// Turns the given list into a wish for SiCBackgroundExtensionController; a hidden model
        /// removes the wish.
        /// </summary>
        private void ValidateRestorationExtensionVisibility(ReadOnlyObservableCollection<object> items)
        {
            if (!Instance.RestorationElementsModel.IsVisible)
            {
                SiCBackgroundExtensionController.Instance.RemoveWish(this);
                return;
            }
            var ExtensionColseOpenState = SiEBackgroundExtensionBottomWish.DoNothing;
            if (items == null || (items.Count == 0))
            {
                // The container check still runs on this path, so the first container flagged open
                // or close is reset to none, although the wish is then removed rather than set.
                ExtensionColseOpenState = ValidateVisibilityOnContainerElements(false);
                (ExtendedRestorationSelectorViewSource.Source as ObservableCollection<object>)?.Clear();
                SiCBackgroundExtensionController.Instance.RemoveWish(this);
                return;
            }
            // Items are scanned in order, and the first open or close flag decides. An item whose
            // bridge is in the hidden list sets Close and scanning goes on, so a later open item
            // can still win. If no flag is found yet, the id-matched container check may supply
            // Open or Close, and later items are not checked against containers again. Example:
            // [hidden, none, open] gives Open; [none, close] gives Close and clears the extended
            // list.
            foreach (var listitem in items)
            {
                SiCRestorationElementSelectorInfoViewModel vm = listitem as SiCRestorationElementSelectorInfoViewModel;
                if (vm != null)
                {
                    if (CheckIsInHiddenList(vm))
                    {
                        ExtensionColseOpenState = SiEBackgroundExtensionBottomWish.Close;
                        continue;
                    }
                    if (vm.ExtendedDockBarTransformation == VelleVan.Consts.SiEExtendedDockBarTransformation.open)
                    {
                        ExtensionColseOpenState = SiEBackgroundExtensionBottomWish.Open;
                        break;
                    }
                    else if (vm.ExtendedDockBarTransformation == VelleVan.Consts.SiEExtendedDockBarTransformation.close)
                    {
                        ExtensionColseOpenState = SiEBackgroundExtensionBottomWish.Close;
                        (ExtendedRestorationSelectorViewSource.Source as ObservableCollection<object>)?.Clear();
                        break;
                    }

                    if (ExtensionColseOpenState == SiEBackgroundExtensionBottomWish.DoNothing)
                    {
                        ExtensionColseOpenState = ValidateVisibilityOnContainerElements(true);
                    }
                }
            }
            // SetWish is called even when the result stays DoNothing.
            SiCBackgroundExtensionController.Instance.SetWish(this, ExtensionColseOpenState);
        }
        /// <summary>
        /// This Method checks the origin of the selected restorationelements whether it is in the left or right or both sides of lower or upper jaw.
        /// </summary>
        /// <param name="items"> the selectionlist items with selected restorationelement </param>
        /// <returns> true for multiquadrant restorationelement</returns>
        public bool IsMultiQuadrantBridge(ReadOnlyObservableCollection<object> items)
        {
            // Tooth numbers are taken as two digits in FDI form: quadrant 1 to 4, then tooth 1 to
            // 8. Only the pairs 1 and 2 (upper) and 3 and 4 (lower) count. Example: teeth 12 and
            // 21 give true, 31 and 42 give true, and 14 and 45 give false. Other values never
            // match. Each item must cast to SiCRestorationElementSelectorInfoViewModel.
            if (items.Any(item => Regex.IsMatch(((SiCRestorationElementSelectorInfoViewModel)item).ToothNumber.ToString(), @"^[1][1-8]$"))
                && items.Any(item => Regex.IsMatch(((SiCRestorationElementSelectorInfoViewModel)item).ToothNumber.ToString(), @"^[2][1-8]$")))
            {
                return true;
            }
            if (items.Any(item => Regex.IsMatch(((SiCRestorationElementSelectorInfoViewModel)item).ToothNumber.ToString(), @"^[3][1-8]$"))
                && items.Any(item => Regex.IsMatch(((SiCRestorationElementSelectorInfoViewModel)item).ToothNumber.ToString(), @"^[4][1-8]$")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any group in the hidden view either has the item's BridgeID as its
        /// name or holds an item with the same BridgeID. The name test sits inside the per-item
        /// loop, so an empty group never matches, not even by name. The break leaves only the inner
        /// loop; later groups are still walked but cannot reset the result.
        /// </summary>
        private bool CheckIsInHiddenList(SiCRestorationElementSelectorInfoViewModel item)
        {
            bool isBridgeRestorationElement = false;
            CollectionViewGroup group1;
            foreach (var group in FluentHiddenDockbarRestorationSelectorView.Groups)
            {
                group1 = (CollectionViewGroup)group;
                // For a null group, ItemCount is null and the lifted comparison is false, so the
                // loop is skipped.
                for (int i = 0; i < group1?.ItemCount; i++)
                {
                    var FirstItemInGroup = group1.Items[i] as SiCRestorationElementSelectorInfoComparableViewModel;
                    if (group1.Name.Equals(item.BridgeID) || FirstItemInGroup != null && FirstItemInGroup.BridgeID != null && FirstItemInGroup.BridgeID.Equals(item.BridgeID))
                    {
                        isBridgeRestorationElement = true;
                        break;
                    }
                }
            }

            return isBridgeRestorationElement;
        }

        /// <summary>
        /// This method passed the availability of Extention flyout based on container content of the selected bridge
        /// if bridge is selected from fistView or 3DModel or ToothSelector
        /// if ContainerElement is visible then check the restorationElementID for containerElement 
        /// is equal to selectedElementID)-> Both the placeholder and the container are selected
        /// if any other than the above mentioned case happens then it is assumed that the contained placeholder is selected.
        /// </summary>
        /// <param name="checkElementIDMatch">to ensure whether the place holder should be checked or not</param>
        private SiEBackgroundExtensionBottomWish ValidateVisibilityOnContainerElements(bool checkElementIDMatch)
        {
            var ExtensionColseOpenState = SiEBackgroundExtensionBottomWish.DoNothing;
            bool isPlaceHolderElementSelected = false;
            // Returns on the first container flagged open or close and resets that flag to none,
            // so a later call does not report the same request again.
            foreach (var item in RestorationElementsModel.ContainerItems)
            {
                SiCRestorationElementSelectorInfoViewModel vmCont = item as SiCRestorationElementSelectorInfoViewModel;

                if (vmCont == null) continue;
                if (checkElementIDMatch)
                {
                    isPlaceHolderElementSelected = (vmCont.RestorationElementID == RestorationElementsModel.SelectedElementId) || (vmCont.RestorationElementID == RestorationElementsModel.SelectedBridgeId);
                }
                // With checkElementIDMatch true, containers whose id equals neither the selected
                // element id nor the selected bridge id are skipped. With false, every container
                // is examined. The condition reduces to checkElementIDMatch &&
                // !isPlaceHolderElementSelected.
                if (!(checkElementIDMatch && isPlaceHolderElementSelected) && checkElementIDMatch) continue;
                if (vmCont.ExtendedDockBarTransformation == VelleVan.Consts.SiEExtendedDockBarTransformation.open)
                {
                    ExtensionColseOpenState = SiEBackgroundExtensionBottomWish.Open;
                    vmCont.ExtendedDockBarTransformation = VelleVan.Consts.SiEExtendedDockBarTransformation.none;
                    break;
                }
                if (vmCont.ExtendedDockBarTransformation == VelleVan.Consts.SiEExtendedDockBarTransformation.close)
                {
                    ExtensionColseOpenState = SiEBackgroundExtensionBottomWish.Close;
                    vmCont.ExtendedDockBarTransformation = VelleVan.Consts.SiEExtendedDockBarTransformation.none;
                    break;
                }
            }
            return ExtensionColseOpenState;
        }

        #endregion
        private readonly SiCRestorationElementSelectorModel restorationElementsModel;
        private ListCollectionView _extendedRestorationSelectorViewSourceView;
        public SiCRestorationElementSelectorModel RestorationElementsModel
        {
            get
            {
                return restorationElementsModel;
            }
        }
        /// <summary>
        /// Views are fetched from the model on every read, so they reflect whatever collection view
        /// the model holds at that moment.
        /// </summary>
        public ListCollectionView DockbarRestorationSelectorView
        {
            get
            {
                return restorationElementsModel.VisibleItems;
            }
        }

        public ListCollectionView FluentDockbarRestorationSelectorView
        {
            get
            {
                return restorationElementsModel.FluentVisibleItems;
            }
        }

        public ListCollectionView FluentHiddenDockbarRestorationSelectorView
        {
            get
            {
                return restorationElementsModel.HiddenItems;
            }
        }

        private readonly CollectionViewSource extendedRestorationSelectorViewSource;
        public CollectionViewSource ExtendedRestorationSelectorViewSource
        {
            get
            {
                return extendedRestorationSelectorViewSource;
            }
        }

        public System.ComponentModel.ICollectionView ExtendedRestorationSelectorViewSourceView
        {
            get
            {
                return _extendedRestorationSelectorViewSourceView;
            }
        }

        public ListCollectionView BridgeContainerView
        {
            get
            {
                return restorationElementsModel.ContainerItems;
            }
        }

        private readonly SiCRestorationElementNotificationModel notifications;
        /// <summary>
        /// Static accessors reach the singleton's instance fields, so callers need not go through
        /// Instance.
        /// </summary>
        public static SiCRestorationElementNotificationModel Notifications
        {
            get { return Instance.notifications; }
        }

        private readonly SiCRestorationElementWorkindicatorModel workindicators;
        public static SiCRestorationElementWorkindicatorModel Workindicators
        {
            get { return Instance.workindicators; }
        }

        private SiCRelayCommand _showFlyOut;
        /// <summary>
        /// Created lazily on first read and then reused; its action only opens the flyout, and the
        /// next SelectedElementId change closes it again.
        /// </summary>
        public SiCRelayCommand ShowFlyOut
        {
            get
            {
                if (_showFlyOut == null)
                    _showFlyOut = new SiCRelayCommand(doShowFlyout);

                return _showFlyOut;
            }
        }

        private void doShowFlyout(object obj)
        {
            restorationElementsModel.IsFlyoutVisible = true;
        }

        /// <summary>
        /// Checks if the user is in Lab Mode
        /// </summary>
        private static bool IsInLabMode()
        {
            // Read from the tooth selector's static display mode on every call, unlike the
            // constructor's one-time sort setup.
            return SiCToothSelectorController.ToothSelectorDisplayMode == SiEToothSelectorDisplayMode.LabModeSinglePage;
        }

        #region propchanged
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is read once, so the null check and the invocation use the same
            // delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
