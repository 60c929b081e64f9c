/*
 * Keeps one shared legend list for the application and shows it in a floating bubble. Items from
 * the base selection-list model are exposed through a CollectionViewSource. That view groups the
 * items by LegendTargetType and sorts them by target type, then by SortIndex. After range updates,
 * additions and removals the view is refreshed so that grouping and order follow the data. The
 * bubble control is styled from a component resource; it is added to the adorner layer while any
 * item exists and removed when the list becomes empty. Clicking a legend entry may open or close
 * its whole target group, and it always sends a toggle message to the side-panel legend.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.Legend
{
    /// <summary>
    /// Model für SiCSelectionListControl.
    /// </summary>
    public class SiCLegendModel : SiCSelectionListModel<SiSLegendItemInfo>
    {

        /// <summary>
        /// View over Items whose Source, grouping and sorting are set up in the constructor; an
        /// instance assigned through the setter carries only the setup it was given.
        /// </summary>
        private CollectionViewSource _itemsCollection = new CollectionViewSource();

        /// <summary>
        /// Created eagerly; the constructor is private, so every caller shares this one model, its
        /// item list and its bubble.
        /// </summary>
        private static readonly SiCLegendModel _instance = new SiCLegendModel();

        public static SiCLegendModel Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// ItemsCollection
        /// </summary>
        public CollectionViewSource ItemsCollection
        {
            get { return _itemsCollection; }
            set
            {
                _itemsCollection = value;
                OnPropertyChanged("ItemsCollection");
            }
        }

        /// <summary>
        /// Bubble control with this model as DataContext; it sits in the adorner layer only while
        /// Items is non-empty (see UpdatePopup).
        /// </summary>
        private Control _Bubble;

        /// <summary>
        /// Defaults to Collapsed and stays so until a collection change finds a visible first item.
        /// </summary>
        public static readonly DependencyProperty LegendVisibilityProperty =
          DependencyProperty.Register("LegendVisibility", typeof(Visibility), typeof(SiCLegendModel),
          new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Click-Command für Legenden-Elemente
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("ClickCommand fuer Legend")]
        public SiCRelayCommand LegendClickCommand { get; private set; }

        /// <summary>
        /// Steuert die Sichtbarkeit des LegendBubbles.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Steuert die Sichtbarkeit des LegendBubbles.")]
        public Visibility LegendVisibility
        {
            get { return (Visibility)GetValue(LegendVisibilityProperty); }
            set { SetValue(LegendVisibilityProperty, value); }
        }

        private SiCLegendModel()
        {
            // Builds the bubble and the grouped view; LegendVisibility keeps its Collapsed default
            // until Items first raises CollectionChanged.
            _Bubble = new Control() { DataContext = this };
            _Bubble.SetResourceReference(FrameworkElement.StyleProperty,
              new ComponentResourceKey(typeof(SiCLegendModel), SiELegendStyles.LegendStyle));
            // Gives the bubble a translate transform whose offsets can later be changed to move
            // it.
            _Bubble.RenderTransform = new System.Windows.Media.TranslateTransform();

            ItemsCollection.Source = Items;
            // The first sort key equals the group key, so each target type forms one contiguous
            // block, and SortIndex orders the rows inside it.
            ItemsCollection.GroupDescriptions.Add(new PropertyGroupDescription("LegendTargetType"));
            ItemsCollection.SortDescriptions.Add(new
              SortDescription("LegendTargetType", ListSortDirection.Ascending));
            ItemsCollection.SortDescriptions.Add(new System.ComponentModel.SortDescription("SortIndex", System.ComponentModel.ListSortDirection.Ascending));
            Items.CollectionChanged += Items_CollectionChanged;

            LegendClickCommand = new SiCRelayCommand(OnLegendClick);

        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the first item decides: with three items where Items[0].IsVisible is false, the
            // legend collapses even if the other two are visible. SetCurrentValue changes the
            // effective value without replacing a binding or local value on the property.
            if (Items.Count > 0 && Items[0].IsVisible)
            {
                SetCurrentValue(LegendVisibilityProperty, Visibility.Visible);
            }
            else
            {
                SetCurrentValue(LegendVisibilityProperty, Visibility.Collapsed);
            }
        }

        protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(SiSLegendItemInfo info)
        {
            // The info argument is not used here; a new, empty legend view model is returned.
            SiCLegendItemInfoViewModel item = new SiCLegendItemInfoViewModel();
            return item;
        }

        protected override FenraNo.SelectionList.SiISelectionListItem GetItemModel(SiSLegendItemInfo info)
        {
            // Die Leader-Linien-Legende muss ein eindeutiges LT-Icon haben
            foreach (SiCLegendItemInfoViewModel item in Items)
            {
                if ((item.LegendType == SiELegendType.ETI_MillMarginIcon) || (item.LegendType == SiELegendType.ETI_RestaurationIcon))
                {
                    // An icon entry with a different function is skipped outright; its ItemID is
                    // never compared.
                    if (item.LegendFunction != info.m_eLegendFunction)
                        continue;
                    return item;
                }
                else if (item.ItemID == info.m_sItemID)
                {
                    return item;
                }

            }
            return null;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // After the base has handled the change, the bubble is added to or removed from the
            // adorner layer to match the new item count.
            UpdatePopup();
        }

        protected override void OnItemRangeUpdated(System.Collections.IList list)
        {
            base.OnItemRangeUpdated(list);

            // An empty range skips the refresh.
            if (list.Count > 0)
            {
                ItemsCollection.View.Refresh();
            }
        }

        protected override void OnItemRangeAdded(System.Collections.IList list)
        {
            base.OnItemRangeAdded(list);

            if (list.Count > 0)
            {
                // New rows first take over the open or closed state of their group header; the
                // refresh then places them in their group and sort position.
                this.AdjustItemsDisclosureToHeader();
                ItemsCollection.View.Refresh();
            }
        }

        protected override void OnItemRangeRemoved(System.Collections.IList list)
        {
            base.OnItemRangeRemoved(list);

            if (list.Count > 0)
            {
                ItemsCollection.View.Refresh();
            }
        }

        private void OnLegendClick(object legendItem)
        {
            // The parameter is expected to be a SiCLegendItemInfoViewModel; anything else sends
            // nothing.
            SiCLegendItemInfoViewModel item = legendItem as SiCLegendItemInfoViewModel;
            if (item != null)
            {
                // Meldung grppiertes Ausblenden von Legendenelementen
                if (item.LegendType == SiELegendType.ETI_Disclosure)
                {
                    foreach (SiCLegendItemInfoViewModel legendItemInfo in Items)
                    {
                        // Every entry of the clicked target type, the clicked one and the header
                        // included, takes the clicked item's IsDisclosed. Only ordinary rows have
                        // their IsVisible changed, so header, description and disclosure rows stay
                        // shown when the group is closed.
                        if (legendItemInfo.LegendTargetType == item.LegendTargetType)
                        {
                            legendItemInfo.IsDisclosed = item.IsDisclosed;

                            if ((legendItemInfo.LegendType != SiELegendType.ETI_Disclosure) &&
                                (legendItemInfo.LegendType != SiELegendType.ETI_Header) &&
                                (legendItemInfo.LegendType != SiELegendType.ETI_Description))
                            {
                                legendItemInfo.IsVisible = item.IsDisclosed;
                            }
                        }
                    }
                }

                // Meldung Ein-/Ausblenden von Zustaenden in der SidePanel-Legende
                var message = new SiSMessageWFASelectionListData();
                // Addresses the message to the side-panel selection list whose key the adapter
                // singleton provides.
                message.selectionListKey = SiCSidePanelLegendAdapter.Instance.GetSidePanelSelectionListKey();

                var sidePanelItemInfo = new SiSSidePanelItemInfo();
                sidePanelItemInfo.eMsgAction = default(SiEMessageAction);
                sidePanelItemInfo.m_hasSlider = false;
                sidePanelItemInfo.m_hasToggle = true;
                // Asks for the inverse of the item's current ToggleValue; the item's own
                // ToggleValue is not changed here.
                sidePanelItemInfo.m_toggleValue = !item.ToggleValue;
                // Maps the legend function to the matching side-panel toggle; for any other
                // function the item type keeps its default value and the message is still sent.
                switch (item.LegendFunction)
                {
                    case SiELegendFunction.ELF_ViewMode:
                        sidePanelItemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPI_SidePanel_Toggle_ViewMode;
                        break;
                    case SiELegendFunction.ELF_MillingSimulation:
                        sidePanelItemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPI_SidePanel_Toggle_MillingSimulation;
                        break;
                    case SiELegendFunction.ELF_Transparency:
                        sidePanelItemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPI_SidePanel_Toggle_Transparency;
                        break;
                    case SiELegendFunction.ELF_SolidWireframe:
                        sidePanelItemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPI_SidePanel_Toggle_SolidWireframe;
                        break;
                    case SiELegendFunction.ELF_JawModel:
                        sidePanelItemInfo.m_eSidePanelItemType = SiESidePanelItemType.ESPI_SidePanel_Toggle_JawModel;
                        break;
                }

                message.m_SidePanelItemInfo = sidePanelItemInfo;
                SiCSelectionListManager.Instance.Send(message);
            }
        }

        void UpdatePopup()
        {
            if (Items.Count == 0)
            {
                SiCAdornerLayerItemsManager.Instance.Remove(_Bubble);
            }
            else
            {
                // Contains is checked before Add, so repeated non-empty changes do not add the
                // bubble twice.
                if (!SiCAdornerLayerItemsManager.Instance.Contains(_Bubble))
                {
                    SiCAdornerLayerItemsManager.Instance.Add(_Bubble);
                }
            }
        }

        /// <summary>
        /// Retrieve current size of _Bubble
        /// </summary>
        /// <returns>Size of the bubble</returns>
        /// <remarks>Called by LegendAdorner</remarks>
        public Size GetBubbleSize()
        {
            // Uses the explicit Width and Height, which in WPF are NaN when neither the style nor
            // code sets them.
            return new Size(_Bubble.Width, _Bubble.Height);
        }

        /// <summary>
        /// Alle Einträge entfernen, die zum eingestellten Ziel passen
        /// </summary>
        /// <param name="legendTargetType">einzustellender legendTargetType</param>
        public void RemoveItemsForTarget(SiELegendTargetType legendTargetType)
        {
            // Matches are collected first and removed in a second pass, so Items is not changed
            // while it is being enumerated.
            var deleteList = new List<SiCLegendItemInfoViewModel>();

            //zu löschende items holen
            foreach (SiCLegendItemInfoViewModel item in Items)
            {
                if (item.LegendTargetType == legendTargetType)
                    deleteList.Add(item);
            }

            //items löschen
            foreach (var deletItem in deleteList)
            {
                Items.Remove(deletItem);
            }

            // The refresh runs even when nothing matched.
            ItemsCollection.View.Refresh();
        }

        /// <summary>
        /// Header-Zeile initiiert Auf-/Zuklappen von darunter liegenden Zeilen
        /// </summary>
        /// <remarks>Initialisierung der disclosure legt implizit die Vererbung auf die darunter liegenden Zeilen fest. Die festgelegte Vererbung ist demanch wesentlicher Bestandteil der LegendManager- Logik, kann aber nicht fest ins screen design kodiert werden, da die Legendenzeilen an mehreren Stellen optional integriert werden</remarks>
        private void AdjustItemsDisclosureToHeader()
        {
            // For each row with a usable Description, the first header of the same target type is
            // looked up and its IsDisclosed copied over; rows whose group has no header keep their
            // state. Each row scans the whole list again, so the work grows with the square of the
            // item count.
            var query = Items.Cast<SiCLegendItemInfoViewModel>();
            foreach (var legendItem in query)
            {
                if (!legendItem.Description.IsIgnore())
                {
                    var legendHeaderItem = query.Where
                        (x => x.LegendTargetType == legendItem.LegendTargetType && x.LegendType == SiELegendType.ETI_Header).FirstOrDefault();

                    if (legendHeaderItem != null)
                    {
                        legendItem.IsDisclosed = legendHeaderItem.IsDisclosed;
                    }
                }
            }
        }
    }
}
