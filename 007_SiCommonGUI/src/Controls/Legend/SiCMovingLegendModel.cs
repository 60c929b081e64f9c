/*
 * Keeps one legend bubble in the application's adorner layer that shows selection-list items
 * grouped by target type, with an offset worked out from the mouse position and the bubble's size.
 * Item changes pass through the base model's overrides, which refresh the grouped, sorted view and
 * add or remove the bubble. Each distinct mouse position replaces the bubble control, and size
 * changes of the bubble or main window recompute its offset from the last mouse position.
 * Toggle-button rows send clicks back to the side panel as selection-list messages, using the list
 * key that SiCSidePanelMovingLegendAdapter last stored. The shared instance subscribes to the main
 * window in its constructor, so that window must exist before the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.Enums;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.Legend
{
    public class SiCMovingLegendModel : SiCSelectionListAutoModel
    {
        /// <summary>
        /// The control placed in the adorner layer. Its style comes from the legend style resource
        /// and its DataContext is this model. UpdateShading swaps it for a new instance, so any
        /// reference kept elsewhere goes stale after a mouse move.
        /// </summary>
        private Control _Bubble;

        /// <summary>
        /// View over Items that the bubble's style can bind to through the DataContext. The
        /// constructor sets its source, grouping and sorting.
        /// </summary>
        private CollectionViewSource _itemsCollection = new CollectionViewSource();

        /// <summary>
        /// Horizontal bubble offset: the mouse X minus the bubble width captured in
        /// CalculateBestBubbleOffset. It starts at 0.
        /// </summary>
        public static readonly DependencyProperty XOffsetProperty = DependencyProperty.Register("XOffset", typeof(int), typeof(SiCMovingLegendModel), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Vertical counterpart of XOffset: the mouse Y minus the captured bubble height.
        /// </summary>
        public static readonly DependencyProperty YOffsetProperty = DependencyProperty.Register("YOffset", typeof(int), typeof(SiCMovingLegendModel), new FrameworkPropertyMetadata(0));
        /// <summary>
        /// Last mouse position relative to the main window. It is written only through the
        /// MousePosition setter.
        /// </summary>
        private Point _mousePosition;
        /// <summary>
        /// Bubble width and height, captured once after each reset and then subtracted from the
        /// target position.
        /// </summary>
        private Point _initialOffset;
        /// <summary>
        /// Both size-changed handlers clear this flag, so the next offset calculation reads the
        /// bubble size again.
        /// </summary>
        private bool _initialOffsetCollected;
 

        #region properties

        /// <summary>
        /// Created together with the other static fields, after the two dependency properties are
        /// registered. Its constructor already needs Application.Current.MainWindow.
        /// </summary>
        private static readonly SiCMovingLegendModel _instance = new SiCMovingLegendModel();
        
        public static SiCMovingLegendModel Instance
        {
            get
            {
                return _instance;
            }
        }

        public CollectionViewSource ItemsCollection
        {
            get
            {
                return _itemsCollection;
            }
            set
            {
                _itemsCollection = value;
                OnPropertyChanged("ItemsCollection");
            }
        }

        //triggers
        [System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("ClickCommand fuer LegendToogleButton"), System.ComponentModel.Browsable(true)]
        public SiCRelayCommand LegendToogleButtonClickCommand { get; private set; }
        #endregion

        public int XOffset
        {
            get { return (int) GetValue(XOffsetProperty); }
            set { SetValue(XOffsetProperty, value); }
        }

        public int YOffset
        {
            get { return (int) GetValue(YOffsetProperty); }
            set { SetValue(YOffsetProperty, value); }
        }

        public Point MousePosition
        {
            get { return _mousePosition; }
            private set
            {
                if (_mousePosition != value)
                {
                    _mousePosition = value;
                    UpdateShading();
                }
            }
        }

        #region SiCMovingLegendModel
        public SiCMovingLegendModel() :base()
        {
            _Bubble = new Control { DataContext = this };
            _Bubble.SetResourceReference(Control.StyleProperty, new ComponentResourceKey(typeof(SiCMovingLegendModel), SiELegendStyles.LegendStyle));
            _Bubble.SizeChanged += Bubble_SizeChanged;
            System.Windows.Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;
            // The view wraps Items itself, so changes to Items reach it. The range overrides below
            // also call Refresh explicitly.
            ItemsCollection.Source = Items;
            // Rows are grouped by target type. The first sort key equals the group key, so groups
            // appear in target-type order; within a group, SortIndex decides.
            ItemsCollection.GroupDescriptions.Add(new PropertyGroupDescription("Data.LegendTargetType"));
            ItemsCollection.SortDescriptions.Add(new SortDescription("Data.LegendTargetType", ListSortDirection.Ascending));
            ItemsCollection.SortDescriptions.Add(new SortDescription("Data.SortIndex", ListSortDirection.Ascending));

            // Hovering over the 3D scene hides cursor-details rows, and every main-window mouse
            // move updates MousePosition.
            SiCMouseOver3DSceneManager.Instance.PropertyChanged += IsMouseOver3DSzeneChanged;
            System.Windows.Application.Current.MainWindow.MouseMove += MainWindowMouseMove;

            // The command parameter must be the clicked row's data dictionary; OnToggleButtonClick
            // ignores anything else.
            LegendToogleButtonClickCommand = new SiCRelayCommand(OnToggleButtonClick, null);
        }

        #endregion

        /// <summary>
        /// Returns the row in Items that matches an incoming legend info, or null if none does; the
        /// first match wins. The stored row's LegendType picks the rule. Toggle-button rows match
        /// only by LegendFunction and never by ItemID, while all other rows compare ItemID as
        /// strings. For example, an info with function REFCONTROL_BUTTON_IOS finds the toggle row
        /// whose function is IOS, whatever its ItemID. info is cast only inside the loop, so an
        /// empty Items returns null without the cast.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSListItemInfoBase info)
        {
            foreach (SiISelectionListItem sitem in Items)
            {
                IDictionary<string, Object> itemData = ((SiCSelectionListItemAutoModel)sitem).Data;
                SiSMovingLegendItemInfo newData = (SiSMovingLegendItemInfo)info;
                if ((SiEMovingLegendType)itemData["LegendType"] == SiEMovingLegendType.SI_EML_TOOGLE_BUTTON_COMBO)
                {
                    if ((SiEMovingLegendFunction)itemData["LegendFunction"] != newData.m_eLegendFunction)
                    {
                        continue;
                    }
                    return sitem;
                }
                else
                {
                    if (itemData["ItemID"].ToString() == newData.m_sItemID)
                    {
                        return sitem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// After the base class has handled the change, the bubble is shown or hidden depending on
        /// whether Items is empty.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // update bubble
            UpdatePopup();
        }

        protected override void OnItemRangeUpdated(System.Collections.IList list)
        {
            base.OnItemRangeUpdated(list);

            // An empty range skips Refresh, which re-sorts and regroups the whole view.
            if (list.Count > 0)
            {
                ItemsCollection.View.Refresh();
            }
        }

        protected override void OnItemRangeAdded(System.Collections.IList list)
        {
            base.OnItemRangeAdded(list);

            // Same rule as for updates: refresh only when something was added.
            if (list.Count > 0)
            {
                ItemsCollection.View.Refresh();
            }
        }

        protected override void OnItemRangeRemoved(System.Collections.IList list)
        {
            base.OnItemRangeRemoved(list);

            // Same rule again: refresh only when something was removed.
            if (list.Count > 0)
            {
                ItemsCollection.View.Refresh();
            }
        }

        private void IsMouseOver3DSzeneChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the IsMouseOver3DScene property of the manager matters here; other property
            // names are ignored.
            if (e.PropertyName == "IsMouseOver3DScene")
            {
                ChangeCursorDetailsItemVisibility();
            }
        }

        /// <summary>
        /// Sets the IsVisible entry of every cursor-details row to false, whichever way the hover
        /// state changed; this method never sets it back to true. Rows whose LegendTargetType does
        /// not parse are left alone.
        /// </summary>
        private void ChangeCursorDetailsItemVisibility()
        {
            foreach (SiISelectionListItem itemData in Items)
            {
                IDictionary<string, Object> item = ((SiCSelectionListItemAutoModel)itemData).Data;
                SiEMovingLegendTargetType type;
                if (System.Enum.TryParse(item["LegendTargetType"].ToString(), out type) && (type == SiEMovingLegendTargetType.SI_EMLT_CURSORDETAILS))
                {
                    ((SiCSelectionListItemAutoModel) itemData).Data["IsVisible"] = false;
                }
            }
        }

        /// <summary>
        /// Turns a click on a legend toggle into a side-panel toggle request. The new value is the
        /// inverse of the row's ToggleValue, which must hold a bool, and the row's LegendFunction
        /// selects the side-panel item type. For example, clicking the Live toggle while
        /// ToggleValue is true sends a PROTOCOL_BUTTON_LIVE item with toggle value false.
        /// </summary>
        private void OnToggleButtonClick(object legendItem)
        {
            IDictionary<string, Object> item = legendItem as IDictionary<string, Object>;
            if (item != null)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                // This is the key the adapter stored in its last ProcessItems call, so the click
                // goes to that side-panel list.
                data.selectionListKey = SiCSidePanelMovingLegendAdapter.Instance.GetSidePanelSelectionListKey();

                VelleVan.Consts.SiSSidePanelItemInfo sidePaneLInfo = new VelleVan.Consts.SiSSidePanelItemInfo();
                // The item carries only a toggle value: no slider and an undefined action.
                sidePaneLInfo.eMsgAction = SiEMessageAction.SI_EMA_UNDEFINED;
                sidePaneLInfo.m_hasSlider = false;
                sidePaneLInfo.m_hasToggle = true;
                sidePaneLInfo.m_toggleValue = !((bool) item["ToggleValue"]);

                // The five functions map one to one onto side-panel button types. Any other
                // function leaves the type at the new info's default.
                switch ((SiEMovingLegendFunction)item["LegendFunction"])
                {
                    case SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_LIVE:
                        sidePaneLInfo.m_eSidePanelItemType = SiESidePanelItemType.SI_SPIT_PROTOCOL_BUTTON_LIVE;
                        break;
                    case SiEMovingLegendFunction.SI_EMLF_PROTOCAL_BUTTON_REPLAY:
                        sidePaneLInfo.m_eSidePanelItemType = SiESidePanelItemType.SI_SPIT_PROTOCOL_BUTTON_REPLAY;
                        break;
                    case SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_RECON:
                        sidePaneLInfo.m_eSidePanelItemType = SiESidePanelItemType.SI_SPIT_REFCONTROL_BUTTON_RECON;
                        break;
                    case SiEMovingLegendFunction.SI_EMLF_REFCONTROL_BUTTON_IOS:
                        sidePaneLInfo.m_eSidePanelItemType = SiESidePanelItemType.SI_SPIT_REFCONTROL_BUTTON_IOS;
                        break;
                    case SiEMovingLegendFunction.SI_EMLF_VIEWDIRECTION_BUTTON_XRAY:
                        sidePaneLInfo.m_eSidePanelItemType = SiESidePanelItemType.SI_SPIT_VIEWDIRECTION_BUTTON_XRAY;
                        break;
                }

                data.m_SidePanelItemInfo = sidePaneLInfo;

                SiCSelectionListManager.Instance.Send(data);
            }
        }

        /// <summary>
        /// Removes the bubble when Items is empty; otherwise it adds the bubble, and the Contains
        /// check stops it from being added twice.
        /// </summary>
        private void UpdatePopup()
        {
            if (Items.Count == 0)
            {
                SiCAdornerLayerItemsManager.Instance.Remove(_Bubble);
                return;
            }
            if (!SiCAdornerLayerItemsManager.Instance.Contains(_Bubble))
            {
                SiCAdornerLayerItemsManager.Instance.Add(_Bubble);
            }
        }

        /// <summary>
        /// Any bubble size change resets the offsets and the captured size, then recomputes both
        /// for the last mouse position.
        /// </summary>
        private void Bubble_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            XOffset = 0;
            YOffset = 0;
            _initialOffsetCollected = false;
            CalculateBestBubbleOffset();
        }

        /// <summary>
        /// A main-window resize is handled exactly like a bubble resize.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            XOffset = 0;
            YOffset = 0;
            _initialOffsetCollected = false;
            CalculateBestBubbleOffset();
        }

        /// <summary>
        /// Subtracts the captured bubble size from the target point, which is the mouse position.
        /// ActualWidth and ActualHeight are read only on the first call after a reset. For example,
        /// the mouse at (500.7, 300.2) with a 200 x 100 bubble gives XOffset 300 and YOffset 200,
        /// because each coordinate is truncated to int before subtracting. Near the top-left corner
        /// the offsets go negative.
        /// </summary>
        private void CalculateBestBubbleOffset()
        {
            Point bestPos = CalculateBestBubblePosition(MousePosition);

            if (!_initialOffsetCollected)
            {
                _initialOffsetCollected = true;
                _initialOffset.X = _Bubble.ActualWidth;
                _initialOffset.Y = _Bubble.ActualHeight;
            }

            XOffset = (int) bestPos.X - (int) _initialOffset.X;
            YOffset = (int) bestPos.Y - (int) _initialOffset.Y;
        }

        /// <summary>
        /// Removes every row whose LegendTargetType parses to the given type, then refreshes the
        /// view even when nothing was removed.
        /// </summary>
        public void RemoveItemsForTarget(SiEMovingLegendTargetType legendTargetType)
        {
            // Rows are collected first, because removing them inside the first loop would change
            // Items while it is being enumerated.
            List<SiISelectionListItem> itemsToBeRemoved = new List<SiISelectionListItem>();
            foreach (SiISelectionListItem itemData in Items)
            {
                IDictionary<string, Object> item = ((SiCSelectionListItemAutoModel)itemData).Data;
                SiEMovingLegendTargetType type;
                if (System.Enum.TryParse(item["LegendTargetType"].ToString(), out type) && (type == legendTargetType))
                {
                    itemsToBeRemoved.Add(itemData);
                }
            }
            foreach (SiISelectionListItem itemData in itemsToBeRemoved)
            {
                Items.Remove(itemData);
            }
            ItemsCollection.View.Refresh();
        }

        private void MainWindowMouseMove(object sender, MouseEventArgs e)
        {
            // The position is relative to the main window's top-left corner. The MousePosition
            // setter ignores a repeat of the same point.
            Point position = e.GetPosition(System.Windows.Application.Current.MainWindow);
            MousePosition = position;
        }

        /// <summary>
        /// Returns the given point unchanged, so the bubble's target is the mouse position itself.
        /// </summary>
        private Point CalculateBestBubblePosition(Point mousePosisition)
        {
            Point newPoint = mousePosisition;

            return newPoint;
        }

        /// <summary>
        /// Runs for each new mouse position. It takes the bubble out of the adorner layer, builds a
        /// fresh control with the same style, DataContext and size handler, and adds that back.
        /// UpdatePopup then removes it again at once if Items is empty. Once the new control is
        /// laid out, its SizeChanged handler recomputes the offsets for this position.
        /// </summary>
        private void UpdateShading()
        {
            SiCAdornerLayerItemsManager.Instance.Remove(_Bubble);
            _Bubble = new Control { DataContext = this };
            _Bubble.SetResourceReference(Control.StyleProperty, new ComponentResourceKey(typeof(SiCMovingLegendModel), SiELegendStyles.LegendStyle));
            _Bubble.SizeChanged += Bubble_SizeChanged;
            SiCAdornerLayerItemsManager.Instance.Add(_Bubble);

            UpdatePopup();
        }
    }
}
