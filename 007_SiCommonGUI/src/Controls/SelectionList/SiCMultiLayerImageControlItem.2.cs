/*
 * A list item that shows a tooth restoration icon, fades to a new icon after a short delay, and
 * highlights related items while hovered. Every instance registers in one static list of weak
 * references, so hover handlers can reach other live items with the same tooth number and bridge
 * end, whichever list holds them. Loaded hooks the mouse handlers, sets the first icon and hides
 * invisible veneers; Unloaded unhooks them, stops a pending icon timer and prunes dead entries.
 * Icon changes go through a DispatcherTimer that coalesces rapid updates into one fade, and
 * IsActive drives the Hidden and UnHidden states of veneers.
 */
using System;
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.SelectionList;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCMultiLayerImageControlItem : ListBoxItem
    {
        /// <summary>
        /// Non-null only while an icon change is pending; IconAnimation and Unloaded set it back to
        /// null.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Shared by all instances. Weak references keep this list from holding items alive, and
        /// dead entries are pruned whenever any item unloads.
        /// </summary>
        private static List<WeakReference> itemList = new List<WeakReference>();

        public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register("IsLocked",
            typeof(bool), typeof(SiCMultiLayerImageControlItem));

        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        public static readonly DependencyProperty IconInfoProperty = DependencyProperty.Register("IconInfo",
            typeof(ImageSource), typeof(SiCMultiLayerImageControlItem), new FrameworkPropertyMetadata(IconInfoChanged));

        public ImageSource IconInfo
        {
            get { return (ImageSource)GetValue(IconInfoProperty); }
            set { SetValue(IconInfoProperty, value); }
        }

        /// <summary>
        /// A first change waits 300 ms; a change arriving while a timer is pending restarts the
        /// wait at 150 ms. Example: changes at 0 and 100 ms give one fade at about 250 ms, showing
        /// only the second icon.
        /// </summary>
        private static void IconInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMultiLayerImageControlItem item = sender as SiCMultiLayerImageControlItem;

            if (item.timer == null)
            {
                item.activate(300);
            }
            else
            {

                item.activate(150);
            }
        }

        public static readonly DependencyProperty NormalIconProperty = DependencyProperty.Register("NormalIcon",
           typeof(ImageSource), typeof(SiCMultiLayerImageControlItem));

        public ImageSource NormalIcon
        {
            get { return (ImageSource)GetValue(NormalIconProperty); }
            set { SetValue(NormalIconProperty, value); }
        }

        public static readonly DependencyProperty AlternateIconProperty = DependencyProperty.Register("AlternateIcon",
           typeof(ImageSource), typeof(SiCMultiLayerImageControlItem));

        public ImageSource AlternateIcon
        {
            get { return (ImageSource)GetValue(AlternateIconProperty); }
            set { SetValue(AlternateIconProperty, value); }
        }

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive",
            typeof(bool), typeof(SiCMultiLayerImageControlItem), new FrameworkPropertyMetadata(IsActiveChanged));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Only veneer items react, and among those connectors and unknown types are skipped;
        /// unknown also covers an item without a restoration view model. False moves to Hidden and
        /// true to UnHidden, both animated.
        /// </summary>
        private static void IsActiveChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var listBoxItem = sender as SiCMultiLayerImageControlItem;
            if (listBoxItem != null)
            {
                if (listBoxItem.GetElementLayer(listBoxItem) == VelleVan.Consts.SiERestorationElementLayer.Veneer)
                {
                    if (listBoxItem.GetElementType(listBoxItem) == VelleVan.Consts.EInterfaceRestorationType.Connector)
                        return;

                    if (listBoxItem.GetElementType(listBoxItem) == VelleVan.Consts.EInterfaceRestorationType.Unknown)
                        return;

                    bool newValue = (bool)args.NewValue;
                    if (!newValue)
                    {
                        VisualStateManager.GoToState(listBoxItem, "Hidden", true);
                    }
                    else
                    {
                        VisualStateManager.GoToState(listBoxItem, "UnHidden", true);
                    }
                }
            }
        }

        /// <summary>
        /// Walks backwards so that removing an entry does not shift the indices still to be
        /// visited.
        /// </summary>
        private static void CleanWeakReferences()
        {
            for (int i = itemList.Count - 1; i >= 0; i--)
            {
                WeakReference reference = itemList[i];

                if (!reference.IsAlive)
                    itemList.Remove(reference);
            }
        }

        /// <summary>
        /// Each instance is registered at construction, so other items' hover handlers can reach it
        /// even before its own Loaded runs.
        /// </summary>
        public SiCMultiLayerImageControlItem()
        {
            itemList.Add(new WeakReference(this));

            this.Loaded += SiCMultiLayerImageControl_Loaded;
            this.Unloaded += SiCMultiLayerImageControlItem_Unloaded;
        }


        /// <summary>
        /// Mouse handlers are detached here and attached again on Loaded, so an item that is
        /// unloaded and reloaded keeps one subscription each. Stopping the timer keeps a pending
        /// icon fade from firing on an unloaded item.
        /// </summary>
        void SiCMultiLayerImageControlItem_Unloaded(object sender, RoutedEventArgs e)
        {
            this.MouseEnter -= SiCMultiLayerImageControl_MouseEnter;
            this.MouseLeave -= SiCMultiLayerImageControl_MouseLeave;

            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }

            CleanWeakReferences();
        }

        /// <summary>
        /// The initial state is applied without transitions. An invisible veneer starts Hidden, and
        /// the icon matching the multi-layer flag is loaded into AlternateIcon or NormalIcon with
        /// its fade state set at once.
        /// </summary>
        void SiCMultiLayerImageControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseEnter += SiCMultiLayerImageControl_MouseEnter;
            this.MouseLeave += SiCMultiLayerImageControl_MouseLeave;

            bool visibleState = GetVisibilityState(sender);

            if (!visibleState)
            {
                if (GetElementLayer(sender) == VelleVan.Consts.SiERestorationElementLayer.Veneer)
                {
                    VisualStateManager.GoToState(this, "Hidden", false);
                }
            }

            ListBoxItem item = sender as ListBoxItem;

            // Expects the DataContext to be a restoration view model at load time.
            SiCRestorationElementSelectorInfoViewModel viewModel = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
            bool isMultiLayer = viewModel.IsMultilayer;

            if (isMultiLayer)
            {
                AlternateIcon = GetImageSource(sender, true);
                VisualStateManager.GoToState(item, "FadeToAlternate", false);
            }
            else
            {
                NormalIcon = GetImageSource(sender, false);
                VisualStateManager.GoToState(item, "FadeToNormal", false);
            }
        }

        /// <summary>
        /// Creates the timer on first use, or otherwise only changes its interval, then restarts it
        /// so each call resets the countdown to the full delay in milliseconds.
        /// </summary>
        public void activate(int delay)
        {
            if (timer == null)
            {
                timer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, delay), DispatcherPriority.Normal, IconAnimation, this.Dispatcher);
            }
            else
            {
                timer.Interval = new TimeSpan(0, 0, 0, 0, delay);
            }


            TimerRestart();
        }

        /// <summary>
        /// Stop then Start resets the countdown, so the tick comes a full interval after this call.
        /// </summary>
        private void TimerRestart()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Start();
            }
        }

        /// <summary>
        /// On the tick, the latest IconInfo goes to AlternateIcon for multi-layer items or to
        /// NormalIcon otherwise, with an animated fade. The timer is then dropped so the next icon
        /// change again waits 300 ms. Without a restoration view model the timer is kept and ticks
        /// again.
        /// </summary>
        private void IconAnimation(object sender, EventArgs args)
        {
            ImageSource source = IconInfo;

            SiCRestorationElementSelectorInfoViewModel viewModel = this.DataContext as SiCRestorationElementSelectorInfoViewModel;
            if (viewModel != null)
            {
                bool isMultiLayer = viewModel.IsMultilayer;

                if (isMultiLayer)
                {
                    AlternateIcon = source;
                    VisualStateManager.GoToState(this, "FadeToAlternate", true);
                }
                else
                {
                    NormalIcon = source;
                    VisualStateManager.GoToState(this, "FadeToNormal", true);
                }

                timer.Stop();
                timer = null;
            }
        }

        /// <summary>
        /// Only items with a positive tooth number whose view model is visible react. A framework
        /// item marks the other visible items of its group with ArrowDown but not itself; a
        /// connector shows ArrowUp and a veneer shows ArrowDown, each on itself only.
        /// </summary>
        void SiCMultiLayerImageControl_MouseEnter(object sender, MouseEventArgs e)
        {
            ListBoxItem item = sender as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel viewModel = this.DataContext as SiCRestorationElementSelectorInfoViewModel;

                if (viewModel != null)
                {
                    int lNumber = viewModel.ToothNumber;
                    int bridgeLastNumber = viewModel.LastBridgeToothNumber;
                    VelleVan.Consts.SiERestorationElementLayer elementLayer = viewModel.ElementLayer;
                    bool attributeSet = viewModel.IsVisible;

                    if (lNumber > 0 && attributeSet == true)
                    {
                        switch (elementLayer)
                        {
                            case VelleVan.Consts.SiERestorationElementLayer.None:
                                break;
                            case VelleVan.Consts.SiERestorationElementLayer.Framework:
                                SetStatesInGroup(lNumber, bridgeLastNumber, "ArrowDown");
                                break;
                            case VelleVan.Consts.SiERestorationElementLayer.Connector:
                                SetVisualState(this, "ArrowUp", true);
                                break;
                            case VelleVan.Consts.SiERestorationElementLayer.Veneer:
                                SetVisualState(this, "ArrowDown", true);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike MouseEnter, visibility is not checked here. This item and every other live item
        /// of its group go back to Basic, which clears states set by SetStatesInGroup or on this
        /// item.
        /// </summary>
        void SiCMultiLayerImageControl_MouseLeave(object sender, MouseEventArgs e)
        {
            int lNumber = GetToothNumber(sender);
            int bridgeLastNumber = GetLastBridgeToothNumber(sender);
            bool attributeSet = GetVisibilityState(sender);

            if (lNumber > 0)
            {
                SetVisualState(this, "Basic", true);

                foreach (WeakReference reference in itemList)
                {
                    if (reference.IsAlive && reference.Target is SiCMultiLayerImageControlItem)
                    {
                        SiCMultiLayerImageControlItem item = reference.Target as SiCMultiLayerImageControlItem;

                        if (lNumber.Equals(GetToothNumber(item)))
                        {
                            if (!item.Equals(this))
                            {
                                // Group rule: same tooth number, and either the same positive last
                                // bridge tooth or neither item has one. Example: hovering tooth 14
                                // with last bridge tooth 16 matches another tooth 14 item with 16,
                                // but not one with 0 or 17.
                                if (bridgeLastNumber > 0 && bridgeLastNumber.Equals(GetLastBridgeToothNumber(item)) ||
                                    bridgeLastNumber <= 0 && GetLastBridgeToothNumber(item) < 1)
                                    SetVisualState(item, "Basic", true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies selectedState to the other items of the same group, matched as in MouseLeave,
        /// skipping invisible ones and this item.
        /// </summary>
        private void SetStatesInGroup(int actualToothNumber, int lastToothNumber, string selectedState)
        {
            foreach (WeakReference reference in itemList)
            {
                if (reference.IsAlive && reference.Target is SiCMultiLayerImageControlItem)
                {
                    SiCMultiLayerImageControlItem item = reference.Target as SiCMultiLayerImageControlItem;

                    if (actualToothNumber.Equals(GetToothNumber(item)))
                    {
                        if (!item.Equals(this))
                        {
                            if (lastToothNumber > 0 && lastToothNumber.Equals(GetLastBridgeToothNumber(item)) ||
                                lastToothNumber <= 0 && GetLastBridgeToothNumber(item) < 1)
                            {
                                bool visibility = GetVisibilityState(item);

                                if (visibility)
                                    SetVisualState(item, selectedState, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when the object is not a list item or has no restoration view model. Callers
        /// require a positive tooth number, so such items never start or join a group.
        /// </summary>
        private int GetToothNumber(object listBoxItem)
        {
            int actualToothNumber = 0;

            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel viewModel = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (viewModel != null)
                    actualToothNumber = viewModel.ToothNumber;
            }

            return actualToothNumber;
        }

        private int GetLastBridgeToothNumber(object listBoxItem)
        {
            int lastToothNumber = 0;

            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel viewModel = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (viewModel != null)
                    lastToothNumber = viewModel.LastBridgeToothNumber;
            }

            return lastToothNumber;
        }

        /// <summary>
        /// Only a value of true counts; a missing view model gives false.
        /// </summary>
        private bool GetVisibilityState(object listBoxItem)
        {
            bool visibility = false;

            bool? attributeSet = false;
            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel viewModel = item.DataContext as SiCRestorationElementSelectorInfoViewModel;

                if (viewModel != null)
                    attributeSet = viewModel.IsVisible;
            }

            if (attributeSet == true)
            {
                visibility = true;
            }

            return visibility;
        }

        private VelleVan.Consts.SiERestorationElementLayer GetElementLayer(object listBoxItem)
        {
            VelleVan.Consts.SiERestorationElementLayer elementLayer = VelleVan.Consts.SiERestorationElementLayer.None;

            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel viewModel = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (viewModel != null)
                    elementLayer = viewModel.ElementLayer;
            }

            return elementLayer;
        }

        private VelleVan.Consts.EInterfaceRestorationType GetElementType(object listBoxItem)
        {
            VelleVan.Consts.EInterfaceRestorationType elementType = VelleVan.Consts.EInterfaceRestorationType.Unknown;

            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel viewModel = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (viewModel != null)
                    elementType = viewModel.Type;
            }

            return elementType;
        }
        
        /// <summary>
        /// Tooth numbers are turned into unsigned values through their text, so a negative number
        /// fails to parse and the item gets no image. Example: ToothNumber -1 formats as -1,
        /// TryParse fails and null is returned. The resource name is built from the numbers, type,
        /// design mode, multi-layer flag and layer, then loaded with an IDI_ prefix, falling back
        /// to the dummy icon resource when nothing loads.
        /// </summary>
        private ImageSource GetImageSource(object listBoxItem, bool multilayer)
        {
            SiCRestorationElementSelectorInfoViewModel viewModel = this.DataContext as SiCRestorationElementSelectorInfoViewModel;

            uint actualToothNumber;
            if (!uint.TryParse(String.Format("{0}", viewModel.ToothNumber), out actualToothNumber))
                return null;

            uint lastToothNumber;
            if (!uint.TryParse(String.Format("{0}", viewModel.LastBridgeToothNumber), out lastToothNumber))
                return null;

            object defaultImage = Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");

            string resourceName = RestorationSelector.ResourceHelper.SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(actualToothNumber,
                            lastToothNumber, viewModel.Type, viewModel.DesignMode, multilayer, viewModel.ElementLayer, RestorationSelector.ResourceHelper.SiEImageType.BitmapImage, true);

            ImageSource bitmapImage =
              (ImageSource)(RestorationSelector.ResourceHelper.SiCRestorationElementsResourceNamesHelper.LoadResource(String.Format("IDI_{0}", resourceName)) ?? defaultImage);

            return bitmapImage;
        }

        private void SetVisualState(SiCMultiLayerImageControlItem item, string state, bool transition)
        {
            VisualStateManager.GoToState(item, state, transition);
        }
    }
}
