/*
 * Keeps the one shared legend: its item list (inherited from the selection-list base) is shown
 * through a grouped and sorted view, and a bubble control is placed in the adorner layer while any
 * items exist. Item changes pass through the overridden base hooks, which keep that bubble in the
 * adorner layer and refresh the view, while Items.CollectionChanged separately drives
 * LegendVisibility. Clicks, toolbar selection and refresh are not handled locally but sent out as
 * messages. Setting a toolbar image creates or drops a second bubble, and UpdateAppearance picks
 * the main bubble's style, falling back to the configured default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using VelleVan;
using SiCommonResources;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.Legend
{
    /// <summary>
    /// Interface between WFA and UI rendering
    /// creates or removes Popup with Items {@link SiILegendItem} {@link SiCCameraItem, @link SiCLegendItem @link SiCSliderItem }
    /// </summary> 
    public class SiCLegendModel : SiCSelectionListModel<SiSLegendItemInfo>
    {
        /// <summary>
        /// The constructor is private, so every caller shares this one instance with its items,
        /// bubbles and toolbar state.
        /// </summary>
        public static SiCLegendModel Instance
        {
            get { return _instance; }
        }

        #region Fields

        /// <summary>
        /// Built by the static initializer, so the constructor, including its Items subscription,
        /// runs once, before the first use of Instance.
        /// </summary>
        private static readonly SiCLegendModel _instance = new SiCLegendModel();

        /// <summary>
        /// Starts collapsed; ResetHeaderAndToolBar puts it back here.
        /// </summary>
        private Visibility _headerVisibility = Visibility.Collapsed;

        /// <summary>
        /// The view the legend binds to; the constructor points it at Items and adds the grouping
        /// and sorting.
        /// </summary>
        private CollectionViewSource _itemsCollection = new CollectionViewSource();

        /// <summary>
        /// The main legend control, created in the constructor with this model as DataContext;
        /// UpdatePopup keeps it in the adorner layer only while Items is not empty.
        /// </summary>
        private Control _bubble;
        /// <summary>
        /// Stays null until a non-null ToolBarImageSource is set, and goes back to null when the
        /// image is cleared.
        /// </summary>
        private Control _externalImageBubble;

        /// <summary>
        /// Last style applied by UpdateAppearance; only the little and large branches write it.
        /// </summary>
        private SiELegendAppearance _appearance;

        #endregion

        #region Properties

        /// <summary>
        /// Written by Items_CollectionChanged through SetCurrentValue, so a binding set on this
        /// property stays in place.
        /// </summary>
        public static readonly DependencyProperty LegendVisibilityProperty =
            DependencyProperty.Register(nameof(LegendVisibility), typeof(Visibility), typeof(SiCLegendModel),
                new FrameworkPropertyMetadata(Visibility.Collapsed));


        public Visibility HeaderVisibility
        {
            get { return _headerVisibility; }
            set
            {
                _headerVisibility = value;
                OnPropertyChanged(nameof(HeaderVisibility));
            }
        }

        private string _headerText;

        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                _headerText = value;
                OnPropertyChanged(nameof(HeaderText));
            }
        }

        /// <summary>
        /// Grouping, sorting and Source are set up only in the constructor, on the instance created
        /// with the field.
        /// </summary>
        public CollectionViewSource ItemsCollection
        {
            get { return _itemsCollection; }
            set
            {
                _itemsCollection = value;
                OnPropertyChanged(nameof(ItemsCollection));
            }
        }

        //Bindable command for Legend
        [Category("Contoso")]
        [Description("ClickCommand fuer Legend")]
        [Browsable(true)]
        public SiCRelayCommand LegendClickCommand { get; private set; }

        [Category("Contoso")]
        [Description("Steuert die Sichtbarkeit des LegendBubbles.")]
        [Browsable(true)]
        public Visibility LegendVisibility
        {
            get { return (Visibility) GetValue(LegendVisibilityProperty); }
            set { SetValue(LegendVisibilityProperty, value); }
        }

        private Visibility _refreshButtonVisibility = Visibility.Collapsed;

        public Visibility RefreshButtonVisibility
        {
            get { return _refreshButtonVisibility; }
            set
            {
                _refreshButtonVisibility = value;
                OnPropertyChanged(nameof(RefreshButtonVisibility));
            }
        }

        private Visibility _toolBarSelectionItemsVisibility = Visibility.Collapsed;

        public Visibility ToolBarSelectionItemsVisibility
        {
            get { return _toolBarSelectionItemsVisibility; }
            set
            {
                _toolBarSelectionItemsVisibility = value;
                OnPropertyChanged(nameof(ToolBarSelectionItemsVisibility));
            }
        }

        private List<string> _toolBarSelectionItems;

        public List<string> ToolBarSelectionItems
        {
            get { return _toolBarSelectionItems; }
            set
            {
                _toolBarSelectionItems = value;
                OnPropertyChanged(nameof(ToolBarSelectionItems));
            }
        }

        private string _toolBarSelectedItem;

        /// <summary>
        /// Every set, even with an unchanged value, notifies the view and then posts a selection
        /// message carrying the new value.
        /// </summary>
        public string ToolBarSelectedItem
        {
            get { return _toolBarSelectedItem; }
            set
            {
                _toolBarSelectedItem = value;
                OnPropertyChanged(nameof(ToolBarSelectedItem));
                OnToolBarSelectedItemChanged();
            }
        }

        /// <summary>
        /// Posts a toolbar refresh message; nothing is reloaded locally.
        /// </summary>
        public SiCRelayCommand RefreshCommand { get; private set; }

        private Visibility _toolBarImageVisibility = Visibility.Collapsed;
        public Visibility ToolBarImageVisibility
        {
            get { return _toolBarImageVisibility; }
            set
            {
                _toolBarImageVisibility = value;
                OnPropertyChanged(nameof(ToolBarImageVisibility));
            }
        }

        private ImageBrush _toolBarImageSource;

        /// <summary>
        /// Besides notifying, each set creates or drops the external image bubble and then re-syncs
        /// the adorner layer.
        /// </summary>
        public ImageBrush ToolBarImageSource
        {
            get { return _toolBarImageSource; }
            set
            {
                _toolBarImageSource = value;
                OnPropertyChanged(nameof(ToolBarImageSource));
                UpdateExternalImageBubble(value);
            }
        }

        public SiELegendAppearance Appearance
        {
            get { return _appearance; }
        }

        #endregion

        #region Constructor, Destructor

        private SiCLegendModel()
        {
            // The bubble's DataContext is this model, so its style binds straight to the
            // properties here; the TranslateTransform gives it a transform that can be moved.
            _bubble = new Control { DataContext = this };
            _bubble.RenderTransform = new TranslateTransform();
            
            ItemsCollection.Source = Items;

            // Items are grouped by target type, and the first sort key is the same property so
            // groups appear in target-type order.
            ItemsCollection.GroupDescriptions.Add(new PropertyGroupDescription("LegendTargetType"));

            ItemsCollection.SortDescriptions.Add(new SortDescription("LegendTargetType", ListSortDirection.Ascending));
            // Within one group, items are ordered by SortIndex.
            ItemsCollection.SortDescriptions.Add(new SortDescription("SortIndex", ListSortDirection.Ascending));
            
            // Keeps LegendVisibility in step with every change to Items.
            Items.CollectionChanged += Items_CollectionChanged;

            LegendClickCommand = new SiCRelayCommand(OnLegendClick, null);
            RefreshCommand = new SiCRelayCommand(OnRefreshCommand, null);
        }

        #endregion

        #region CollectionChangedHandler

        /// <summary>
        /// Only the first item decides: for items [A hidden, B visible] the legend is collapsed; an
        /// empty list is collapsed as well.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Items.Count > 0 && Items[0].IsVisible)
            {
                SetCurrentValue(LegendVisibilityProperty, Visibility.Visible);
            }
            else
            {
                SetCurrentValue(LegendVisibilityProperty, Visibility.Collapsed);
            }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Returns a new, empty view model; the info argument is not read here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSLegendItemInfo info)
        {
            var itemModel = new SiCLegendItemInfoViewModel();
            return itemModel;
        }

        /// <summary>
        /// Lookup order matters: the first match is returned, or null when none matches. The
        /// casting foreach throws InvalidCastException if an item is not a
        /// SiCLegendItemInfoViewModel.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSLegendItemInfo info)
        {
            foreach (SiCLegendItemInfoViewModel item in Items)
            {
                // Image and parameter-editor items are matched by legend function, so at most one
                // per function is found; all others are matched by ItemID.
                if (item.LegendType == SiELegendType.ELEGEND_IMAGE || item.LegendType == SiELegendType.ELEGEND_PARAMETER_EDITOR)
                {
                    if (item.LegendFunction != info.m_eLegendFunction)
                        continue;
                    return item;
                }
                else
                {
                    if (item.ItemID == info.m_sItemID)
                        return item;
                }
               
            }
            
            return null;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // Runs after the base has processed the change, so Items.Count already reflects it
            // when the bubbles are added or removed.
            UpdatePopup();
        }

        protected override void OnItemRangeUpdated(IList list)
        {
            base.OnItemRangeUpdated(list);
            // Refreshing re-applies grouping and sorting, so changed SortIndex or target-type
            // values take effect.
            if (list.Count > 0)
                ItemsCollection.View.Refresh();
        }

        protected override void OnItemRangeAdded(IList list)
        {
            base.OnItemRangeAdded(list);

            if (list.Count > 0)
            {
                // New items take their header's disclosure state before the view is rebuilt.
                AdjustItemsDisclosureToHeader();
                ItemsCollection.View.Refresh();
            }

        }
        protected override void OnItemRangeRemoved(IList list)
        {
            base.OnItemRangeRemoved(list);

            if (list.Count > 0)
            {
                ItemsCollection.View.Refresh();
            }
        }

        #endregion //Overriden methods

        #region Event handler

        /// <summary>
        /// Any legend item click, header or not, ends in a side-panel toggle message; other
        /// argument types are ignored.
        /// </summary>
        private void OnLegendClick(object legendItem)
        {
            var selectedLegendItem = legendItem as SiCLegendItemInfoViewModel;
            if (selectedLegendItem != null)
            {
                // A header click copies its IsDisclosed to every item of the same target type, the
                // header included.
                if (selectedLegendItem.LegendType == SiELegendType.ELEGEND_HEADER)
                {
                    foreach (SiCLegendItemInfoViewModel legItem in Items)
                    {
                        if (legItem.LegendTargetType == selectedLegendItem.LegendTargetType)
                        {
                            legItem.IsDisclosed = selectedLegendItem.IsDisclosed;

                            // Only ordinary items follow disclosure with their visibility; image
                            // and parameter-editor rows stay visible.
                            if (legItem.LegendType != SiELegendType.ELEGEND_HEADER &&
                                legItem.LegendType != SiELegendType.ELEGEND_IMAGE &&
                                legItem.LegendType != SiELegendType.ELEGEND_PARAMETER_EDITOR)
                            {
                                legItem.IsVisible = selectedLegendItem.IsDisclosed;
                            }
                        }
                    }
                    
                }

                var msgData = new SiSMessageWFASelectionListData();
                msgData.selectionListKey = SiCSidePanelLegendAdapter.Instance.GetSidePanelSelectionListKey();
                var itemInfo = new SiSSidePanelItemInfo();
                itemInfo.eMsgAction = SiEMessageAction.EMA_NONE;
                itemInfo.m_hasSlider = false;
                itemInfo.m_hasToggle = true;
                // The message asks for the opposite of the current state: ToggleValue true sends
                // false.
                itemInfo.m_toggleValue = !selectedLegendItem.ToggleValue;

                // Only these five tool-tip functions set a side-panel item type; any other
                // function sends the message without setting m_eSidePanelItemType.
                switch (selectedLegendItem.LegendFunction)
                {
                    case SiELegendFunction.ELEGEND_TOOL_TIP_OUTPUT_BOUNDARIES: itemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPIT_CAMERA_3D_OUTPUT_BOUNDARIES; break;
                    case SiELegendFunction.ELEGEND_TOOL_TIP_CANNULA_BOUNDARIES: itemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPIT_CAMERA_3D_CANNULA_BOUNDARIES; break;
                    case SiELegendFunction.ELEGEND_TOOL_TIP_BEAM_FILL_RATIO: itemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPIT_CAMERA_3D_BEAM_FILL_RATIO; break;
                    case SiELegendFunction.ELEGEND_TOOL_TIP_APERTURE_INDICATORS: itemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPIT_CAMERA_3D_APERTURE_INDICATORS; break;
                    case SiELegendFunction.ELEGEND_TOOL_TIP_GANTRY_INDICATORS: itemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPIT_CAMERA_3D_GANTRY_INDICATORS; break;
                    default:break;
                }

                msgData.m_SidePanelItemInfo = itemInfo;

                SiCSelectionListManager.Instance.Send(msgData);
                
            }
        }

        #endregion // Event handler

        #region Private methods

        /// <summary>
        /// An empty list takes both bubbles out of the layer; otherwise each is added only if it is
        /// missing, so repeated calls do not add duplicates.
        /// </summary>
        private void UpdatePopup()
        {
            if (Items.Count == 0)
            {
                SiCAdornerLayerItemsManager.Instance.Remove(_bubble);
                SiCAdornerLayerItemsManager.Instance.Remove(_externalImageBubble);
            }
            else
            {
                if (!SiCAdornerLayerItemsManager.Instance.Contains(_bubble))
                {
                    SiCAdornerLayerItemsManager.Instance.Add(_bubble);
                }

                // The external bubble exists only after a toolbar image has been set.
                if (_externalImageBubble != null && !SiCAdornerLayerItemsManager.Instance.Contains(_externalImageBubble))
                {
                    SiCAdornerLayerItemsManager.Instance.Add(_externalImageBubble);
                }
            }
        }

        /// <summary>
        /// Matches are collected first and removed afterwards, because removing from Items while
        /// enumerating it would break the enumeration.
        /// </summary>
        public void RemoveItemsForTarget(SiELegendTargetType legendTargetType)
        {
            List<SiCLegendItemInfoViewModel> itemsToRemove = new List<SiCLegendItemInfoViewModel>();

            foreach (SiCLegendItemInfoViewModel item in Items)
            {
                if (item.LegendTargetType == legendTargetType)
                {
                    itemsToRemove.Add(item);
                }
            }
            foreach (var item in itemsToRemove)
            {
                Items.Remove(item);
            }

            // Refreshes even when nothing matched.
            ItemsCollection.View.Refresh();
        }

        /// <summary>
        /// Copies each item's header disclosure onto it, for headers placed anywhere in the list.
        /// The ignore test reads the adjusted item's own Description, so such an item keeps its
        /// disclosure; a header matches itself.
        /// </summary>
        private void AdjustItemsDisclosureToHeader()
        {
            // Header is disclosed by default. Must be checked and hidden, independent of items position.
            IEnumerable<SiCLegendItemInfoViewModel> legendItems = Items.Cast<SiCLegendItemInfoViewModel>();

            foreach (SiCLegendItemInfoViewModel legendItem in legendItems)
            {
                SiCLegendItemInfoViewModel headerItem = legendItems
                    .FirstOrDefault(x => !SiSStringTemplates.IsIgnore(legendItem.Description)
                                         && x.LegendTargetType == legendItem.LegendTargetType
                                         && (x.LegendType == SiELegendType.ELEGEND_HEADER));

                if (headerItem != null)
                {
                    legendItem.IsDisclosed = headerItem.IsDisclosed;
                }
            }
        }

        #endregion //Private methods

        #region Toolbar
        /// <summary>
        /// Called from the ToolBarSelectedItem setter after notification, so the posted value is
        /// the new one.
        /// </summary>
        private void OnToolBarSelectedItemChanged()
        {
            var legendMessageData = new SiSMessageWFALegendData();
            legendMessageData.m_eChangedItem = SiELegendToolBarAction.ELEGEND_TOOLBAR_ITEM_SELECTION;
            legendMessageData.m_sSelectedItem = ToolBarSelectedItem;

            new SiCAPIMessageWFALegend(legendMessageData).Post();
        }

        private void OnRefreshCommand(object component)
        {
            var legendMessageData = new SiSMessageWFALegendData();
            legendMessageData.m_eChangedItem = SiELegendToolBarAction.ELEGEND_TOOLBAR_REFRESH;

            new SiCAPIMessageWFALegend(legendMessageData).Post();
        }

        /// <summary>
        /// Hides only these four elements; HeaderText, the selection items and the image source
        /// stay as they are.
        /// </summary>
        public void ResetHeaderAndToolBar()
        {
            ToolBarImageVisibility = Visibility.Collapsed;
            ToolBarSelectionItemsVisibility = Visibility.Collapsed;
            RefreshButtonVisibility = Visibility.Collapsed;
            HeaderVisibility = Visibility.Collapsed;
        }
        #endregion

        #region Styling
        /// <summary>
        /// A repeat of the current specified appearance returns early. Little and large set the
        /// bubble style through a resource reference, so it is resolved from resources rather than
        /// copied.
        /// </summary>
        public void UpdateAppearance(SiELegendAppearance appearance)
        {
            if (Appearance == appearance && appearance != SiELegendAppearance.ELA_UNSPECIFIED)
                return;

            if (appearance == SiELegendAppearance.ELA_LITTLE)
            {
                _bubble.SetResourceReference(FrameworkElement.StyleProperty,
                    new ComponentResourceKey(typeof(SiCLegendModel), SiELegendStyles.LegendStyleLittle));

                _appearance = appearance;
            }
            else if (appearance == SiELegendAppearance.ELA_LARGE)
            {
                _bubble.SetResourceReference(FrameworkElement.StyleProperty,
                    new ComponentResourceKey(typeof(SiCLegendModel), SiELegendStyles.LegendStyleLarge));

                _appearance = appearance;
            }
            else if (Appearance == SiELegendAppearance.ELA_UNSPECIFIED && appearance == SiELegendAppearance.ELA_UNSPECIFIED)
            {
                UpdateAppearance(SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration
                    .DefaultLegendAppearance);
            }
        }
        #endregion Styling

        #region External Images
        /// <summary>
        /// The bubble is created once, on the first non-null image; later images reuse it through
        /// its DataContext binding.
        /// </summary>
        private void UpdateExternalImageBubble(ImageBrush toolBarImageSource)
        {
            if (toolBarImageSource != null && _externalImageBubble == null)
            {
                _externalImageBubble = new Control {DataContext = this};
                _externalImageBubble.RenderTransform = new TranslateTransform();

                _externalImageBubble.SetResourceReference(FrameworkElement.StyleProperty,
                    new ComponentResourceKey(typeof(SiCLegendModel), SiELegendStyles.LegendStyleExternalImage));
            }

            // Clearing the image removes the bubble from the layer and drops it, so the next image
            // builds a new one.
            if (toolBarImageSource == null)
            {
                SiCAdornerLayerItemsManager.Instance.Remove(_externalImageBubble);
                _externalImageBubble = null;
            }

            // Adds a newly created bubble to the layer, provided items are present.
            UpdatePopup();
        }
        #endregion
    }
}
