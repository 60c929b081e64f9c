/*
 * Shows one dock button for each restoration element, groups the buttons by bridge or by
 * restoration ID, and draws quadrant separators between teeth from different tens groups. AddItem
 * and AddRange wrap each SiSRestorationElementSelectorInfo in a presenter control and put it in a
 * sorted observable collection. That collection feeds a CollectionViewSource, and its grouped view
 * becomes the ItemsSource. Updates, removals, mill progress and busy state find their buttons
 * through the control named "DockRestorationSelection" in the main window template. Separators are
 * rebuilt after every arrange pass and whenever the item containers change, and work indicator
 * events switch busy state by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.Dockbar;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Helpers;
using FenraNo.Base;

using Clipboard = System.Windows.Clipboard;
using ListView = System.Windows.Controls.ListView;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using RadioButton = System.Windows.Controls.RadioButton;
using UIElement = System.Windows.UIElement;
using Window = System.Windows.Window;
using VelleVan.Interfaces;

namespace SiCommonGUI.Controls 
{
    #region class SiCRestorationSelectorControl
    /// <summary>
    /// Implements three selection-list interfaces, so the same item calls reach it through either
    /// the sorted list contract or the generic contract keyed by SiESelectionListType.
    /// </summary>
    public class SiCRestorationSelectorControl : System.Windows.Controls.ItemsControl, SelectionList.SiISortedSelectionList, SelectionList.SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType> 
    {
        /// <summary>
        /// Defaults to RestorationElementSelector; the change callback only checks the sender type
        /// and changes nothing.
        /// </summary>
        public static readonly DependencyProperty SelectionListTypeProperty = DependencyProperty.Register("SelectionListType", typeof(SiESelectionListType), typeof(SiCRestorationSelectorControl), new FrameworkPropertyMetadata(SiESelectionListType.RestorationElementSelector, SelectionListTypePropertyChanged));
        /// <summary>
        /// A change swaps the old style out of the GroupStyle collection and adds the new one, so
        /// each assignment replaces its earlier entry instead of piling styles up.
        /// </summary>
        public static readonly DependencyProperty DockbarGroupStyleProperty = DependencyProperty.Register("DockbarGroupStyle", typeof(GroupStyle), typeof(SiCRestorationSelectorControl), new FrameworkPropertyMetadata(null, DockbarGroupStylePropertyChanged));
        /// <summary>
        /// One command object shared by every instance, created on first access to
        /// RestorationSelectorCommand.
        /// </summary>
        private static SiCRestorationSelectorCommand restorationSelectorCommand;

        protected SiCDoubleClickHelper _doubleClickHelper;
        /// <summary>
        /// Starts ascending; the SortDirection setter passes each new value on to the item
        /// collection.
        /// </summary>
        private ListSortDirection _sortDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Any info that is not SiSRestorationElementSelectorInfo is dropped silently. Automation
        /// IDs are the type name plus the tooth number, so tooth 14 gives the button an ID ending
        /// in "14". The control's own ID is overwritten on every call, so it ends up with the tooth
        /// number of the last item added.
        /// </summary>
        public void AddItem(SiSListItemInfoBase info)
        {
            var restorationInfo = info as SiSRestorationElementSelectorInfo;
            if (restorationInfo == null)
                return;

            var btn = new SiCDockIconPresenterControlRestorationSelector
                          {
                              RestorationInfo = restorationInfo
                          };
            AutomationProperties.SetAutomationId(btn, btn.GetType().Name + restorationInfo.m_nToothNumber);
            AutomationProperties.SetAutomationId(this, GetType().Name + restorationInfo.m_nToothNumber);
            AutomationProperties.SetAutomationId(btn.DockIcon, btn.DockIcon.GetType().Name + restorationInfo.m_nToothNumber);
            AddRestorationControl(btn);
        }

        /// <summary>
        /// The typed foreach casts each element, so an element that is not an SiSListItemInfoBase
        /// throws InvalidCastException; elements of the wrong subtype are then skipped by AddItem.
        /// </summary>
        public void AddRange(System.Collections.IList list)
        {
            foreach (SiSListItemInfoBase info in list)
            {
                AddItem(info);
            }
        }

        /// <summary>
        /// Gives each matching button the new info object. It returns true for any restoration
        /// info, even when no button matched.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            var restorationInfo = info as SiSRestorationElementSelectorInfo;
            if (restorationInfo == null)
                return false;

            foreach (SiCDockIconPresenterControlRestorationSelector btnControl in GetButtonControls(restorationInfo))
            {
                btnControl.RestorationInfo = restorationInfo;
            }
            return true;
        }

        /// <summary>
        /// Buttons are looked up in the main window's control and removed from this instance's
        /// collection. The result is true for any restoration info, whether or not anything was
        /// removed.
        /// </summary>
        public bool RemoveItem(SiSListItemInfoBase info)
        {
            var restorationElementID = info as SiSRestorationElementSelectorInfo;
            if (restorationElementID == null)
                return false;

            foreach (SiCDockIconPresenterControlRestorationSelector btnControl in GetButtonControls(restorationElementID))
            {
                _restorationItems.Remove(btnControl);
            }
            return true;
        }

        public void ClearItems()
        {
            _restorationItems.Clear();
        }

        /// <summary>
        /// False collapses the control, so it also gives up its layout space.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsVisible
        {
            get
            {
                return Visibility == Visibility.Visible;
            }
            set
            {
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Type ContainerType
        {
            get { return null; }
        }

        public bool ShowOnCrystalLayer()
        {
            return false;
        }

        public object GetSelectedItem()
        {
            throw new NotImplementedException();
        }

        public SiESelectionListType SelectionListType
        {
            get { return (SiESelectionListType) GetValue(SelectionListTypeProperty); }
            set { SetValue(SelectionListTypeProperty, value); }
        }

        private static void SelectionListTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCRestorationSelectorControl restorationSelectorControl = sender as SiCRestorationSelectorControl;
            if (restorationSelectorControl == null)
                return;
        }

        public GroupStyle DockbarGroupStyle
        {
            get { return (GroupStyle) GetValue(DockbarGroupStyleProperty); }
            set { SetValue(DockbarGroupStyleProperty, value); }
        }

        /// <summary>
        /// Only the style passed through this property is removed; other entries in GroupStyle stay
        /// untouched.
        /// </summary>
        private static void DockbarGroupStylePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCRestorationSelectorControl restorationSelectorControl = sender as SiCRestorationSelectorControl;
            if (restorationSelectorControl != null)
            {
                GroupStyle oldGroupStyle = (GroupStyle) args.OldValue;
                if (oldGroupStyle != null)
                {
                    restorationSelectorControl.GroupStyle.Remove(oldGroupStyle);
                }
                GroupStyle newGroupStyle = (GroupStyle) args.NewValue;
                if (newGroupStyle != null)
                {
                    restorationSelectorControl.GroupStyle.Add(newGroupStyle);
                }
            }
        }

        /// <summary>
        /// Makes the theme style keyed on this type apply. RedrawSeparators needs that template to
        /// contain a Grid named "RestorationQuadrandSeparators".
        /// </summary>
        static SiCRestorationSelectorControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRestorationSelectorControl), new FrameworkPropertyMetadata(typeof(SiCRestorationSelectorControl)));
        }

        /// <summary>
        /// Supplies the grouped view that becomes ItemsSource.
        /// </summary>
        readonly CollectionViewSource _collectionViewSource = new CollectionViewSource();

        /// <summary>
        /// The store that backs every item. Items must be added and removed here, because WPF
        /// throws when ItemsControl.Items is changed directly while ItemsSource is set.
        /// </summary>
        readonly SiCSortedObservableCollection<DependencyObject> _restorationItems = new SiCSortedObservableCollection<DependencyObject>();

        /// <summary>
        /// The source and the group description are set up before the view is taken as ItemsSource,
        /// so the view is already grouped when first shown. The control subscribes to the shared
        /// work indicator singleton.
        /// </summary>
        public SiCRestorationSelectorControl()
        {
            _collectionViewSource.Source = _restorationItems;
            ItemContainerGenerator.ItemsChanged += ItemContainerGenerator_ItemsChanged;

            _collectionViewSource.GroupDescriptions.Add(SiCRestorationElementItemGroupDescription.Default);

            ItemsSource = _collectionViewSource.View;

            SiCWorkIndicator.Instance.WorkIndicatorChanged += WorkIndicatorRunning;
        }

        /// <summary>
        /// Exposes the live collection, not a copy.
        /// </summary>
        internal IList ItemsInternal
        {
            get { return _restorationItems; }
        }

        public static ICommand RestorationSelectorCommand
        {
            get
            {
                return restorationSelectorCommand ?? (restorationSelectorCommand = new SiCRestorationSelectorCommand());
            }
        }

        /// <summary>
        /// Uses the key attached to this control. When there is none, it takes the key of the
        /// owning or parent ItemsControl.
        /// </summary>
        public SiCSelectionListKey GuiElementKey 
        {
            get
            {
                var key = SelectionList.SiCSelectionListManager.GetSelectionListKey(this);
                if (key == null)
                {
                    ItemsControl parentControl = GetItemsControl();
                    if (parentControl != null)
                    {
                        key = SelectionList.SiCSelectionListManager.GetSelectionListKey(parentControl);
                    }
                }
                return key;
            }
            set
            {
                SelectionList.SiCSelectionListManager.SetSelectionListKey(this, value);
            }
        }

        /// <summary>
        /// Runs at ApplicationIdle so the new containers are generated and laid out before their
        /// positions are measured.
        /// </summary>
        private void ItemContainerGenerator_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(RedrawSeparators));
        }

        /// <summary>
        /// Names missing from the new set are set not busy, and every name in the new set is set
        /// busy. Example: old {A,B} and new {B,C} set A false, B true and C true.
        /// </summary>
        private void WorkIndicatorRunning(object sender, WorkIndicatorChangedEventArgs e)
        {
            foreach (string indicatorName in e.oldIndicators)
            {
                if (!e.newIndicators.Contains(indicatorName))
                    SetRestaurationBusyState(indicatorName, false);
            }
            foreach (string indicatorName in e.newIndicators)
            {
                SetRestaurationBusyState(indicatorName, true);
            }
        }

        /// <summary>
        /// Finds the named control in the main window template, which may be a different instance
        /// from this one. The result is null when the name is missing or has another type.
        /// </summary>
        private SiCRestorationSelectorControl GetControl()
        {
            Window mainWindow = Application.Current.MainWindow;
            return mainWindow.Template.FindName("DockRestorationSelection", mainWindow) as SiCRestorationSelectorControl;
        }

        /// <summary>
        /// A restoration ID that is not ignored takes priority and yields at most one button.
        /// Otherwise all parts of the bridge are returned. When both IDs are ignored, the list is
        /// empty.
        /// </summary>
        private List<SiCDockIconPresenterControlRestorationSelector> GetButtonControls(SiSRestorationElementSelectorInfo info) 
        {
            List<SiCDockIconPresenterControlRestorationSelector> btnList = new List<SiCDockIconPresenterControlRestorationSelector>();
            if (!SiSStringTemplates.IsIgnore(info.m_sRestorationElementID))
            {
                var btn = GetButtonControlForRestoration(info.m_sRestorationElementID);
                if (btn != null)
                    btnList.Add(btn);
            }
            else if (!SiSStringTemplates.IsIgnore(info.m_sBridgeID))
            {
                btnList = GetButtonControlsForBridge(info.m_sBridgeID);
            }
            return btnList;
        }

        /// <summary>
        /// Returns the first button with an equal restoration ID. The typed foreach assumes every
        /// item of that control is a presenter button.
        /// </summary>
        private SiCDockIconPresenterControlRestorationSelector GetButtonControlForRestoration(string restorationID)
        {
            SiCRestorationSelectorControl control = GetControl();
            foreach (SiCDockIconPresenterControlRestorationSelector dockBtn in control.Items)
            {
                if (dockBtn.RestorationData.m_sRestorationElementID == restorationID)
                {
                    return dockBtn;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns every button whose bridge ID equals the given value, compared with ordinal
        /// string equality.
        /// </summary>
        public List<SiCDockIconPresenterControlRestorationSelector> GetButtonControlsForBridge(string bridgeID)
        {
            List<SiCDockIconPresenterControlRestorationSelector> result = new List<SiCDockIconPresenterControlRestorationSelector>();
            SiCRestorationSelectorControl control = GetControl();
            foreach (SiCDockIconPresenterControlRestorationSelector dockBtn in control.Items)
            {
                if (dockBtn.RestorationData.m_sBridgeID == bridgeID)
                {
                    result.Add(dockBtn);
                }
            }
            return result;
        }

        /// <summary>
        /// The ID is tried first as a restoration ID and then as a bridge ID, in which case every
        /// part of the bridge is updated. A null visible calls the overload that leaves visibility
        /// unchanged.
        /// </summary>
        public void SetMillProgress(string restorationID, double progress, bool? visible = null)
        {
            SiCDockIconPresenterControlRestorationSelector btn = GetButtonControlForRestoration(restorationID);
            if (btn != null)
            {
                if (visible != null)
                {
                    btn.SetMillProgressState(progress, visible.Value);
                }
                else
                {
                    btn.SetMillProgressState(progress);
                }
                
            }
            else
            {
                List<SiCDockIconPresenterControlRestorationSelector> btnList = GetButtonControlsForBridge(restorationID);
                foreach (SiCDockIconPresenterControlRestorationSelector bridgePart in btnList)
                {
                    if (visible != null)
                    {
                        bridgePart.SetMillProgressState(progress, visible.Value);
                    }
                    else
                    {
                        bridgePart.SetMillProgressState(progress);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves IDs the same way as SetMillProgress: first as a single restoration, then as a
        /// whole bridge.
        /// </summary>
        public void SetRestaurationBusyState(string restaurationID, bool busy)
        {
            SiCDockIconPresenterControlRestorationSelector btn = GetButtonControlForRestoration(restaurationID);
            if (btn != null)
            {
                btn.BusyState = busy;
            }
            else
            {
                List<SiCDockIconPresenterControlRestorationSelector> btnList = GetButtonControlsForBridge(restaurationID);
                foreach (SiCDockIconPresenterControlRestorationSelector bridgePart in btnList)
                {
                    bridgePart.BusyState = busy;
                }
            }
        }

        /// <summary>
        /// A left margin of -40 pulls each button 40 units into the space before it.
        /// </summary>
        public void AddRestorationControl(SiCDockIconPresenterControlRestorationSelector btn)
        {
            btn.Margin = new Thickness(-40, 0, 0, 0);
            _restorationItems.Add(btn);
        }

        /// <summary>
        /// Searches depth first, going through each child's subtree before the next sibling, and
        /// returns the first match. It returns null when nothing matches.
        /// </summary>
        private static T GetVisualChild<T>(DependencyObject parent) where T : Visual
        {
            T child = null;
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Takes the first visual child of the first ItemsPresenter. It returns null before the
        /// template has produced a presenter.
        /// </summary>
        private Panel GetItemsPanel(DependencyObject itemsControl)
        {
            ItemsPresenter itemsPresenter = GetVisualChild<ItemsPresenter>(itemsControl);
            if (itemsPresenter == null)
                return null;

            return VisualTreeHelper.GetChild(itemsPresenter, 0) as Panel;
        }

        /// <summary>
        /// Finds the first Canvas in the tree and returns that Canvas's first child if that child
        /// is a Canvas.
        /// </summary>
        private Canvas GetSeparatorsPanel(DependencyObject itemsControl)
        {
            Canvas itemsPresenter = GetVisualChild<Canvas>(itemsControl);

            return VisualTreeHelper.GetChild(itemsPresenter, 0) as Canvas;
        }

        /// <summary>
        /// Redraws after the base arrange pass, so the item positions read are the current ones.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Size result = base.ArrangeOverride(arrangeBounds);

            RedrawSeparators();

            return result;
        }

        /// <summary>
        /// Clears and rebuilds every separator on each call. Counted items are walked in collection
        /// order, and a separator goes halfway between neighbouring counted items whose tooth
        /// numbers lie in different tens groups. Example: centres 100 for tooth 17 and 180 for
        /// tooth 21 give 17/10=1 and 21/10=2, so a separator is placed at 140. Teeth 14 and 16
        /// share a group, so they get none.
        /// </summary>
        private void RedrawSeparators()
        {
            Panel mainPanel = GetItemsPanel(this);
            if (mainPanel == null)
                return;

            Grid separatorsPanel = Template.FindName("RestorationQuadrandSeparators", this) as Grid;
            if (separatorsPanel == null)
                return;

            double lastPositionValue = 0;
            SiSRestorationElementSelectorInfo lastSelector = null;
            
            separatorsPanel.Children.Clear();
            
            foreach (DependencyObject dependencyObject in _restorationItems)
            {
                var siCDockIconPresenterControlRestorationSelector = dependencyObject as SiCDockIconPresenterControlRestorationSelector;
                // Skips buttons with no positive tooth number and containers that are not yet in
                // the panel's visual tree, since measuring their position would fail or be
                // meaningless.
                if ((siCDockIconPresenterControlRestorationSelector != null) && (siCDockIconPresenterControlRestorationSelector.RestorationData.m_nToothNumber > 0) 
                    && (mainPanel.FindCommonVisualAncestor(dependencyObject) != null))
                {
                    // Transforming the origin from the panel to the item gives the negative of the
                    // item's offset, which is why the absolute value is taken next.
                    Point pO = mainPanel.TransformToVisual((Visual)dependencyObject).Transform(new Point(0, 0));

                    // The horizontal centre of the button, measured in panel coordinates.
                    var newX = Math.Abs(pO.X) + ((Control)dependencyObject).ActualWidth / 2;

                    // Integer division gives the tens group, so 18/10 and 21/10 differ.
                    // lastPositionValue > 0 keeps the first counted item from getting a separator
                    // before it.
                    if (lastPositionValue > 0 && (lastSelector != null) && ((lastSelector.m_nToothNumber / 10) != (siCDockIconPresenterControlRestorationSelector.RestorationData.m_nToothNumber / 10)))
                    {
                        // The midpoint between the previous centre and this one.
                        double xDev = (newX + lastPositionValue) / 2;

                        // IsBehindGroup is true only when both items have the same non-null bridge
                        // ID and the current item's bridge is selected.
                        var aSeparator = new SiCQuadrantSeparator
                                             {
                                                 Margin = new Thickness(xDev, 0, 0, 0),
                                                 HorizontalAlignment = HorizontalAlignment.Left,
                                                 VerticalAlignment = VerticalAlignment.Stretch,
                                                 IsBehindGroup = lastSelector.m_sBridgeID != null && (siCDockIconPresenterControlRestorationSelector.RestorationData.m_sBridgeID != null
                                                                 && lastSelector.m_sBridgeID == siCDockIconPresenterControlRestorationSelector.RestorationData.m_sBridgeID &&
                                                                 siCDockIconPresenterControlRestorationSelector.RestorationData.m_isBridgeSelected == true)
                                             };
                        separatorsPanel.Children.Add(aSeparator);
                    }
                    lastPositionValue = newX;
                    lastSelector = siCDockIconPresenterControlRestorationSelector.RestorationData;
                }

            }
        }
        /// <summary>
        /// Prefers the ItemsControl that generated this control as a container. Otherwise it uses
        /// the logical parent, if that parent is an ItemsControl.
        /// </summary>
        public ItemsControl GetItemsControl()
        {
            return ItemsControlFromItemContainer(this) ?? LogicalTreeHelper.GetParent(this) as ItemsControl;
        }

        /// <summary>
        /// Returns a new source on each call, with the same grouping as this control, for use with
        /// other collections.
        /// </summary>
        public static CollectionViewSource CreateGroupedCollectionViewSource(IEnumerable source)
        {
            var cvs = new CollectionViewSource { Source = source };
            cvs.GroupDescriptions.Add(SiCRestorationElementItemGroupDescription.Default);
            return cvs;
        }

        /// <summary>
        /// Setting the direction re-sorts the collection at once.
        /// </summary>
        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
            set
            {
                _sortDirection = value;
                _restorationItems.SortOrder(_sortDirection);
            }
        }

        /// <summary>
        /// Only a setter is given for this interface, and it passes the value straight to
        /// IsEnabled.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled
        {
            set { IsEnabled = value; }
        }

        /// <summary>
        /// CanExecute is always true and CanExecuteChanged keeps no handlers, so bound buttons are
        /// never disabled or re-queried.
        /// </summary>
        private class SiCRestorationSelectorCommand : ICommand
        {
            #region ICommand Members

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }
            /// <summary>
            /// Sends an ItemSelected message with the button's list key. The message carries the
            /// button's bridge ID in its restoration element ID field.
            /// </summary>
            public void Execute(object parameter)
            {
                SiCDockIconPresenterControlRestorationSelector selector = GetItem(parameter);
                if (selector == null)
                    return;

                var payload = new SiSMessageWFASelectionListData
                                  {
                                      selectionListKey = selector.ListKey,
                                      selectionClickType = SiESelectionClickType.ItemSelected
                                    ,
                                      m_sRestorationElementID = selector.RestorationData.m_sBridgeID
                                  };
                    
                       
                SiCSelectionListManager.Instance.Send(payload);
            }

            /// <summary>
            /// Accepts a presenter button directly, or searches inside an ItemsPresenter for one.
            /// Anything else, including null, yields null.
            /// </summary>
            private SiCDockIconPresenterControlRestorationSelector GetItem(object parameter)
            {
                if (parameter == null)
                    return null;

                if (parameter is SiCDockIconPresenterControlRestorationSelector)
                    return (SiCDockIconPresenterControlRestorationSelector)parameter;

                if (parameter is ItemsPresenter)
                {
                    var obj = FenraNo.SiCVisualTreeTools.FindChild<SiCDockIconPresenterControlRestorationSelector>((ItemsPresenter)parameter);

                    if (obj != null)
                        return obj;
                }

                return null;
            }

            #endregion
        }
    }
    #endregion class SiCRestorationSelectorControl

    #region class SiCRestorationElementItemGroupDescription

    /// <summary>
    /// Uses the bridge ID as the group key unless it is ignored, and otherwise the restoration ID,
    /// so all parts of one bridge share a group.
    /// </summary>
    public class SiCRestorationElementItemGroupDescription : GroupDescription
    {
        public static SiCRestorationElementItemGroupDescription Default
        {
            get { return _default; }
        }

        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            var selector = item as SiCDockIconPresenterControlRestorationSelector;
            if (selector != null && selector.RestorationInfo != null)
            {
                if (SiSStringTemplates.IsIgnore(selector.RestorationInfo.m_sBridgeID))
                {
                    return selector.RestorationInfo.m_sRestorationElementID;
                }
                return selector.RestorationInfo.m_sBridgeID;
            }
            // Items without restoration info get a new GUID on each call, so each lands in a group
            // of its own.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// One shared instance, used by both the control and CreateGroupedCollectionViewSource.
        /// </summary>
        private static readonly SiCRestorationElementItemGroupDescription _default = new SiCRestorationElementItemGroupDescription();
    }
    #endregion class SiCRestorationElementItemGroupDescription



    /// <summary>
    /// Carries a three-state acquire flag where null is a third state. It is set once in the
    /// constructor and read only afterwards.
    /// </summary>
    public class DeviceAcquireEventArgs : EventArgs
    {
        private readonly bool? acquire;
        public bool? Acquire
        {
            get { return acquire; }
        }

        public DeviceAcquireEventArgs(bool? acquire)
        {
            this.acquire = acquire;
        }
    }


}
