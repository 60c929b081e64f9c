using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

using FenraNo;
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// ViewModel for extended restoration details.
    /// </summary>
    public class SiCExtendedCaseDetailsRestorationViewModel : SiCSidePanelItemViewModel, SiIMultiSelectableItem
    {
        #region Fields

        private bool _isExpandAllowed = true;

        private ObservableCollection<SiCExtendedCaseDetailsRestorationElementViewModel> _restorationElements;

        private System.Windows.Data.ListCollectionView _restorationElementsView;

        private System.Windows.Data.ListCollectionView _topLayerElementsView;

        private VelleVan.Consts.SiERestorationTypeDesignModeCombination _restorationType;

        private string _restorationID;

        private bool _isMultilayer;

        private bool _hasGingiva;

        private bool _isIncomplete;

        private bool _isWarningActive;

        private bool _isExpanded = false;

        private string _warningTooltipText;

        private SiCRelayCommand _clickCommand;

        private SiCRelayCommand _expandCollapseCommand;

        private readonly bool _bCoreHandlesMultiSelection = true;

        private bool _currentlyApplyingMultiSelection = false;

        private bool? _requestedMultiSelectionValue = null;

        private bool _isUpdateRunning = false;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Returns the icon (restoration symbol + material image).
        /// </summary>
        public object Icon
        {
            get
            {
                object restorationIcon = null;

                // ToothNumbers reads Adapter.ItemInfo when the restoration is not a bridge or a
                // mix, so the adapter must hold a SiSExtendedCaseDetailsRestorationElementInfo
                // there.
                IEnumerable<int> intNumberList = ToothNumbers;
                if (intNumberList != null)
                {
                    if (intNumberList.Any())
                    {
                        // Border tooth numbers come from the first and last entries in the list,
                        // clamped so a negative number becomes 0 before the cast to uint. For a
                        // bridge over teeth 14, 15, 16 the border numbers are 14 and 16.
                        uint intLowerBorderNumber = (uint) Math.Max(0,  intNumberList.First());
                        uint intUpperBorderNumber = (uint) Math.Max(0,  intNumberList.Last());

                        // A model restoration with more than one element always gets the fixed
                        // border pair 2 and 0, whatever its tooth numbers are. So every
                        // multi-element model icon resolves to the same resource.
                        if (IsModelRestoration && this._restorationElements.Count > 1)
                        {
                            intLowerBorderNumber = (uint) Math.Max(2 , 2);
                            intUpperBorderNumber = (uint) Math.Max(0 , 0);
                        }

                        restorationIcon = SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}", SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper.SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(intLowerBorderNumber, intUpperBorderNumber, this.RestorationType, this.IsMultilayer, SiEIconSize.SmallIcon));
                    }
                }

                return restorationIcon;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this restoration type is a special model restoration type.
        /// </summary>
        /// <value>
        /// <c>true</c> if the restoration type is a special model restoration type; otherwise, <c>false</c>.
        /// </value>
        public bool IsModelRestoration
        {
            get
            {
                switch (this.RestorationType)
                {
                    case SiERestorationTypeDesignModeCombination.Veneer_Model:
                    case SiERestorationTypeDesignModeCombination.Crown_Model:
                    case SiERestorationTypeDesignModeCombination.Inlay_Model:
                    case SiERestorationTypeDesignModeCombination.Onlay_Model:
                        return true;
                    default:
                        break;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the unique restoration ID, which is used to assign position in the clipboard.
        /// </summary>
        public string RestorationID
        {
            get { return this._restorationID; }
            private set { SetField(ref this._restorationID, value); }
        }

        /// <summary>
        /// Returns the restoration description.
        /// </summary>
        public string RestorationDescription
        {
            get { return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", this.RestorationType.ToString()); }
        }

        /// <summary>
        /// Returns the restoration type.
        /// </summary>
        public VelleVan.Consts.SiERestorationTypeDesignModeCombination RestorationType
        {
            get { return this._restorationType; }
            private set { SetField(ref this._restorationType, value); }
        }

        /// <summary>
        /// Gets a value indicating whether restoration elements are visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if restoration elements are visible; otherwise, <c>false</c>.
        /// </value >
        public bool AreRestorationElementsVisible
        {
            // A mixed inlay and onlay restoration can expand with a single visible element. Every
            // other type needs at least two visible elements, and no type can expand unless
            // IsExpandAllowed is true.
            get { return ((_restorationElements.Count(elem => elem.IsVisible) > 0 && this.RestorationType == SiERestorationTypeDesignModeCombination.Inlay_and_Onlay_Mix) || (_restorationElements.Count(elem => elem.IsVisible) > 1)) && IsExpandAllowed; }
        }

        /// <summary>
        /// Gets a value indicating whether this restoration is expanded.
        /// </summary>
        /// <returns>
        /// Returns true if the restoration is expanded and expanding is allowed, otherwise false.
        /// </returns >
        public bool IsExpanded
        {
            // The stored expanded flag is kept when expanding is switched off and shows again if
            // it is switched back on. The getter masks it instead of clearing it.
            get { return this._isExpanded && this._isExpandAllowed; }
            private set { SetField(ref this._isExpanded, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this restoration is allowed to be expanded.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is allowed to expand this restoration; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpandAllowed
        {
            get { return _isExpandAllowed; }
            private set { SetField(ref _isExpandAllowed, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the icon of this restoration is allowed to be shown large.
        /// </summary>
        /// <value>
        /// <c>true</c> if the icon is allowed to be shown large; otherwise, <c>false</c>.
        /// </value>
        public bool IsIconLarge
        {
            get
            {
                switch (this.RestorationType)
                {
                    case VelleVan.Consts.SiERestorationTypeDesignModeCombination.Onlay_Model:
                    case VelleVan.Consts.SiERestorationTypeDesignModeCombination.Inlay_Model:
                    case VelleVan.Consts.SiERestorationTypeDesignModeCombination.Veneer:
                    case VelleVan.Consts.SiERestorationTypeDesignModeCombination.Veneer_Model:
                    case VelleVan.Consts.SiERestorationTypeDesignModeCombination.Inlay_and_Onlay_Mix:
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the restoration is incomplete.
        /// </summary>
        /// <value>
        /// <c>true</c> if the restoration is incomplete; otherwise, <c>false</c>.
        /// </value>
        public bool IsIncomplete
        {
            get { return this._isIncomplete; }
        }

        /// <summary>
        /// Gets a value indicating whether any restoration elements are visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this restoration has at least one visible restoration element; otherwise, <c>false</c>.
        /// </value>
        public bool HasVisibleRestorationElements
        {
            get { return _restorationElements.Any(elem => elem.IsVisible); }
        }

        /// <summary>
        /// Gets the restorationElements as collection view.
        /// </summary>
        /// <value>
        /// The collection view of the restorationElements.
        /// </value>
        public System.Windows.Data.ListCollectionView RestorationElementsView
        {
            get
            {
                return _restorationElementsView;
            }
            private set { SetField(ref _restorationElementsView, value); }
        }

        /// <summary>
        /// Gets the restorationElements.
        /// </summary>
        /// <value>
        /// The collection of the restorationElements.
        /// </value >
        public ObservableCollection<SiCExtendedCaseDetailsRestorationElementViewModel> RestorationElements
        {
            get
            {
                return _restorationElements;
            }
        }

        /// <summary>
        /// Gets the TopLayerElements as collectionView.
        /// </summary>
        /// <value>
        /// The restorationElements which are in the top layer.
        /// </value>
        public System.Windows.Data.ListCollectionView TopLayerElementsView
        {
            get
            {
                return _topLayerElementsView;
            }
            private set { SetField(ref _topLayerElementsView, value); }
        }

        /// <summary>
        /// Determines whether the warning is active and should be displayed.
        /// </summary>
        /// <returns>
        /// Returns true if the warning should be dislayed otherwise false.
        /// </ returns>
        public bool IsWarningActive
        {
            get { return _isWarningActive; }
            private set { SetField(ref _isWarningActive, value); }
        }

        /// <summary>
        /// Returns the text that should be displayed as warning tooltip.
        /// </summary>
        public string WarningTooltipText
        {
            get
            {   
                // The stored value is a key and not display text. It gets the "IDS_SidePanel_"
                // prefix and is translated each time it is read, so a language change takes effect
                // on the next binding refresh.
                string result = string.Format("IDS_SidePanel_{0}", _warningTooltipText);
                result = SiCLanguageManager.TranslateString(result);
                return result;
            }
            private set { SetField(ref _warningTooltipText, value); }
        }

        /// <summary>
        /// Gets the command that is executed when the item is clicked.
        /// </summary>
        public ICommand ClickCommand
        {
            get
            {
                return _clickCommand ?? (_clickCommand = new SiCRelayCommand(ExecuteClickCommand));
            }
        }

        private void ExecuteClickCommand(object obj)
        {
            var e = new SiCHandledEventArgs();
            // A new SiCHandledEventArgs is never marked handled, and _bCoreHandlesMultiSelection
            // is readonly true. So this condition is always met and every click sends a clicked
            // response.
            if (!e.Handled && !(Adapter.IsChecked.GetValueOrDefault()) || _bCoreHandlesMultiSelection)
            {
                SendResponse(true);
            }
        }

        /// <summary>
        /// Gets the command that is executed when the item is clicked.
        /// </summary>
        public ICommand ExpandCollapseCommand
        {
            get
            {
                return _expandCollapseCommand ?? (_expandCollapseCommand = new SiCRelayCommand(ExecuteExpandCollapseCommand));
            }
        }
        private void ExecuteExpandCollapseCommand(object obj)
        {
            if (AreRestorationElementsVisible)
            {
                IsExpanded = !IsExpanded;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this item needs a vertical margin around.
        /// </summary>
        public override bool NeedsVerticalMargin
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this restoration type is a multilayer restoration type.
        /// </summary>
        /// <value>
        /// <c>true</c> if the restoration type is multilayer; otherwise, <c>false</c>.
        /// </value>
        public bool IsMultilayer
        {
            get { return this._isMultilayer; }
            private set { SetField(ref this._isMultilayer, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this restoration type has gingiva.
        /// </summary>
        /// <value>
        /// <c>true</c> in case the restoration type has gingiva; otherwise, <c>false</c>.
        /// </value>
        public bool HasGingiva
        {
            get { return this._hasGingiva; }
            private set { SetField(ref this._hasGingiva, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this restoration type is a bridge restoration type.
        /// </summary>
        /// <value>
        /// <c>true</c> if the restoration type is a bridge restoration type; otherwise, <c>false</c>.
        /// </value>
        public bool IsBridge
        {
            get
            {
                return this.RestorationType == VelleVan.Consts.SiERestorationTypeDesignModeCombination.Bridge_3_units
                    || this.RestorationType == VelleVan.Consts.SiERestorationTypeDesignModeCombination.Bridge_4_or_more_units;
            }
        }

        /// <summary>
        /// Gets the tooth numbers.
        /// </summary>
        public IEnumerable<int> ToothNumbers
        {
            get
            {
                // Bridges and inlay and onlay mixes take their tooth numbers from their elements
                // in collection order, so the order elements were added decides Icon's first and
                // last tooth. Other types, or these types with no elements yet, fall back to the
                // single tooth in the adapter's item info.
                if (this.IsBridge && this._restorationElements != null && this._restorationElements.Count > 0)
                {
                    return _restorationElements.Select(elem => elem.ToothNumber);
                }

                if(this.RestorationType == SiERestorationTypeDesignModeCombination.Inlay_and_Onlay_Mix && this._restorationElements != null && this._restorationElements.Count > 0)
                {
                    return _restorationElements.Select(elem => elem.ToothNumber);
                }

                // The cast uses "as", so item info of another type gives null and then a
                // NullReferenceException on the next line.
                var restElem = (this.Adapter.ItemInfo as SiSExtendedCaseDetailsRestorationElementInfo);
                return new List<int> { restElem.m_iToothNumber };
            }
        }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructes a new view model for the option item.
        /// </summary>
        /// <param name="adapter">The adapter instance containing all informations required to build this item.</param>
        public SiCExtendedCaseDetailsRestorationViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
            _restorationElements = new ObservableCollection<SiCExtendedCaseDetailsRestorationElementViewModel>();
            // The handler is attached before any element exists, so every element removed later
            // gets cleaned up and unsubscribed.
            _restorationElements.CollectionChanged += SubElementsCollectionChanged;

            RestorationElementsView = new System.Windows.Data.ListCollectionView(_restorationElements);
            RestorationID = adapter.Identifier.ToString();

            // Two filtered views share one collection. The base view shows visible BASE-layer
            // elements and the top view shows visible TOP-layer elements, both sorted by
            // SortIndex. Listing IsVisible and ElementLayer as live properties keeps the filters
            // current when those values change on an element.
            SiCSidePanelHelper.InitializeCollectionView<SiCExtendedCaseDetailsRestorationElementViewModel>(RestorationElementsView,
                                                         item => item.IsVisible && item.ElementLayer == SiERestorationLayer.RestorationLayer_BASE,
                                                        new string[] { nameof(SiCExtendedCaseDetailsRestorationElementViewModel.IsVisible),
                                                                       nameof(SiCExtendedCaseDetailsRestorationElementViewModel.ElementLayer)},
                                                        new string[] { nameof(SiCExtendedCaseDetailsRestorationElementViewModel.SortIndex) });

            TopLayerElementsView = new System.Windows.Data.ListCollectionView(_restorationElements);
            SiCSidePanelHelper.InitializeCollectionView<SiCExtendedCaseDetailsRestorationElementViewModel>(TopLayerElementsView,
                                                         item => item.IsVisible && item.ElementLayer == SiERestorationLayer.RestorationLayer_TOP,
                                                        new string[] { nameof(SiCExtendedCaseDetailsRestorationElementViewModel.IsVisible),
                                                                       nameof(SiCExtendedCaseDetailsRestorationElementViewModel.ElementLayer)},
                                                        new string[] { nameof(SiCExtendedCaseDetailsRestorationElementViewModel.SortIndex) });
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Updates the element with the specified data.
        /// </summary>
        /// <param name="updateInfo">The information.</param>
        public override void Update(SiSListItemInfoBase updateInfo)
        {
            // While this flag is set, SendResponse and element change notifications send nothing.
            // Applying core data therefore does not echo back to the core. The finally block
            // clears the flag even if the update throws.
            this._isUpdateRunning = true;
            try
            {
                base.Update(updateInfo);

                // The update info is assumed to be a SiSExtendedCaseDetailsRestorationElementInfo.
                // The later member accesses do not check for null.
                var extDetailsRestElem = updateInfo as SiSExtendedCaseDetailsRestorationElementInfo;

                // Nullable and "ignore" fields mean "unchanged". Only the values the core actually
                // sent are applied.
                if (extDetailsRestElem.m_tsIsMultiLayer != null)
                {
                    this.IsMultilayer = extDetailsRestElem.m_tsIsMultiLayer.Value;
                }

                if (extDetailsRestElem.m_tsHasGingiva != null)
                {
                    this.HasGingiva = extDetailsRestElem.m_tsHasGingiva.Value;
                }

                if (extDetailsRestElem.m_tsIsWarningActive != null)
                {
                    IsWarningActive = extDetailsRestElem.m_tsIsWarningActive.Value;
                }

                if (!SiSStringTemplates.IsIgnore(extDetailsRestElem.m_sWarningReasonKey))
                {
                    WarningTooltipText = extDetailsRestElem.m_sWarningReasonKey;
                }

                if (extDetailsRestElem.m_tsIsIncomplete != null)
                {
                    this._isIncomplete = extDetailsRestElem.m_tsIsIncomplete.Value;
                    OnPropertyChanged(nameof(this.IsIncomplete));
                }

                // The description and icon depend on RestorationType, so both are announced when
                // it changes.
                if (extDetailsRestElem.m_eRestorationType != SiERestorationTypeDesignModeCombination.SiERestorationTypeDesignModeCombination_UNDEFINED)
                {
                    this.RestorationType = extDetailsRestElem.m_eRestorationType;
                    OnPropertyChanged(nameof(this.RestorationDescription));
                    OnPropertyChanged(nameof(this.Icon));
                }


                // Elements are merged before the expand state is worked out, because
                // AreRestorationElementsVisible depends on the element list.
                if ((extDetailsRestElem?.m_aRestorationItems?.Count ?? 0) > 0)
                {
                    UpdateRestorationElements(ref this._restorationElements, extDetailsRestElem?.m_aRestorationItems);
                }

                if (extDetailsRestElem.m_tsIsExpandable != null)
                {
                    this.IsExpandAllowed = extDetailsRestElem.m_tsIsExpandable.Value;
                    OnPropertyChanged(nameof(this.AreRestorationElementsVisible));
                }

                if (extDetailsRestElem.m_tsIsExpanded != null)
                {
                    // A requested expansion is honoured only when expanding is allowed and enough
                    // elements are visible. Without a request, the current state is kept unless
                    // expanding is no longer possible.
                    this.IsExpanded = extDetailsRestElem.m_tsIsExpanded.Value && IsExpandAllowed && AreRestorationElementsVisible;
                }
                else 
                { 
                    if (AreRestorationElementsVisible == false || IsExpandAllowed == false)
                    {
                        this.IsExpanded = false;
                    }

                }
            }
            finally
            {
                _isUpdateRunning = false;
            }
        }

        /// <summary>
        /// Applies add, update and remove actions matched by RestorationID. An update or remove for
        /// an unknown ID is ignored, and an add does not check for an existing ID, so a repeated
        /// add creates a duplicate.
        /// </summary>
        private void UpdateRestorationElements(ref ObservableCollection<SiCExtendedCaseDetailsRestorationElementViewModel> itemsToUpdate, IList<SiSExtendedCaseDetailsRestorationElementInfo> restorationElementUpdateInfoList)
        {
            if (restorationElementUpdateInfoList == null ||
                restorationElementUpdateInfoList.Count == 0)
            {
                return;
            }

            foreach (SiSExtendedCaseDetailsRestorationElementInfo restElemInfo in restorationElementUpdateInfoList)
            {
                var itemForHandling = itemsToUpdate.FirstOrDefault(other => restElemInfo.m_sRestorationID == other.RestorationID);
                switch (restElemInfo.eMsgAction)
                {
                    case SiEMessageAction.MSG_ACTION_ADD:
                    {
                        // The handler is subscribed before the element is added and updated, so
                        // changes made during the first Update are reported. SendResponse stays
                        // quiet while _isUpdateRunning is set.
                        itemForHandling = new SiCExtendedCaseDetailsRestorationElementViewModel(restElemInfo);
                        itemForHandling.ChangesOccurred += RestorationElement_ChangesOccured;
                        itemsToUpdate.Add(itemForHandling);
                        itemForHandling.Update(restElemInfo);
                        break;
                    }
                    case SiEMessageAction.MSG_ACTION_UPDATE:
                    {
                        itemForHandling?.Update(restElemInfo);
                        break;
                    }
                    case SiEMessageAction.MSG_ACTION_REMOVE:
                    {
                        if (itemForHandling != null)
                        {
                            // Removing an element raises CollectionChanged, which cleans up the
                            // element and unsubscribes from it.
                            itemsToUpdate.Remove(itemForHandling);
                        }
                        break;
                    }
                    default:
                        break;
                }
            }

            // These derived properties read the element list, so they are announced after every
            // merge.
            OnPropertyChanged(nameof(this.AreRestorationElementsVisible));
            OnPropertyChanged(nameof(this.IsBridge));
            OnPropertyChanged(nameof(this.RestorationDescription));
            OnPropertyChanged(nameof(this.Icon));
            OnPropertyChanged(nameof(this.ToothNumbers));
            OnPropertyChanged(nameof(this.IsIconLarge));
        }

        /// <summary>
        /// Elements still in the list are cleaned up here. The collection handler only covers
        /// elements that were removed.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            foreach (var item in _restorationElements)
            {
                item.Cleanup();
                item.ChangesOccurred -= RestorationElement_ChangesOccured;
            }
        }

        /// <summary>
        /// Helper method to make sure that event handlers are removed from removed items.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void SubElementsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var oldItems = e.OldItems;
            if (oldItems != null)
            {
                foreach (var item in oldItems.OfType<SiCExtendedCaseDetailsRestorationElementViewModel>())
                {
                    item.Cleanup();
                    item.ChangesOccurred -= RestorationElement_ChangesOccured;
                }
            }
        }

        private void SendResponse(bool? isClicked = null)
        {
            // Responses are held back during a multi-selection, and HandleMultiSelectionFinished
            // sends one combined response afterwards. They are also held back during Update.
            if (_currentlyApplyingMultiSelection || _isUpdateRunning)
            {
                return;
            }

            var resultMessage = new SiSMessageWFASelectionListData();
            resultMessage.selectionListKey = Adapter.SelectionListKey;

            // With no argument, isClicked becomes false, so change-driven responses are not
            // reported as clicks.
            Adapter.FillResponseData(resultMessage, isClicked.GetValueOrDefault());

            resultMessage.m_ExtendedCaseDetailsRestorationElementInfo.m_sRestorationID = Adapter.Identifier as string;
            resultMessage.m_ExtendedCaseDetailsRestorationElementInfo.m_eRestorationType = RestorationType;
            // The selection state is sent only while a multi-selection value is pending. Otherwise
            // the adapter-filled value stays.
            if (_requestedMultiSelectionValue.HasValue)
            {
                resultMessage.m_ExtendedCaseDetailsRestorationElementInfo.isSelected = _requestedMultiSelectionValue.Value;
            }


            // Only elements with pending changes are included. The list stays null when nothing
            // changed.
            foreach (var item in _restorationElements)
            {
                if (item.HasChanges)
                {
                    if (resultMessage.m_ExtendedCaseDetailsRestorationElementInfo.m_aRestorationItems == null)
                    {
                        resultMessage.m_ExtendedCaseDetailsRestorationElementInfo.m_aRestorationItems = new List<SiSExtendedCaseDetailsRestorationElementInfo>();
                    }
                    var newItem = item.GetItemForResponse();
                    resultMessage.m_ExtendedCaseDetailsRestorationElementInfo.m_aRestorationItems.Add(newItem);
                }
            }

            SiCSelectionListManager.Instance.Send(resultMessage);
        }

        private void RestorationElement_ChangesOccured(object sender, EventArgs e)
        {
            if (!_currentlyApplyingMultiSelection && !_isUpdateRunning)
            {
                SendResponse();
            }
        }

        #endregion Methods

        #region ISpIMultiSelectableItem

        event EventHandler<SiCHandledEventArgs> SiIMultiSelectableItem.SelectionRequested
        {
            add { _selectionRequestedEvent += value; }
            remove { _selectionRequestedEvent -= value; }
        }

        /// <summary>
        /// Raises the System.Windows.FrameworkElement.Selected routed event.
        /// </summary>
        protected virtual void OnSelectionRequested(SiCHandledEventArgs args)
        {
            _selectionRequestedEvent?.Invoke(this, args);
        }

        bool SiIMultiSelectableItem.IsSelected
        {
            get { return Adapter.IsChecked.GetValueOrDefault(); }
        }

        /// <summary>
        /// This only records the value. It is sent when HandleMultiSelectionFinished runs.
        /// </summary>
        void SiIMultiSelectableItem.SetMultiSelected(bool isSelected)
        {
            _requestedMultiSelectionValue = isSelected;
        }

        IEnumerable SiIMultiSelectableItem.GetSubItems()
        {
            // Sub-items are the filtered, sorted base-layer view, so hidden and top-layer elements
            // take no part in multi-selection.
            return _restorationElementsView;
        }

        void SiIMultiSelectableItem.HandleMultiSelectionStarted()
        {
            _currentlyApplyingMultiSelection = true;
        }

        void SiIMultiSelectableItem.HandleMultiSelectionFinished()
        {
            _currentlyApplyingMultiSelection = false;
            // One response is sent only if a selection was requested or an element changed during
            // the batch. The pending value is then cleared so it is not sent again.
            if (_requestedMultiSelectionValue.HasValue == true || _restorationElements.Any(item => item.HasChanges))
            {
                SendResponse();
            }
            _requestedMultiSelectionValue = null;
        }

        private EventHandler<SiCHandledEventArgs> _selectionRequestedEvent;

        #endregion
    }
}
