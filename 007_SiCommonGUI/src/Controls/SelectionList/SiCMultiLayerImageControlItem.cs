/*
 * A ListBoxItem that shows a restoration element's icon and switches it with fades and visual
 * states, driven by its SiCRestorationElementSelectorInfoViewModel DataContext. A static list of
 * weak references to every created item lets one item change the visual state of the other items
 * in its tooth/bridge group on hover, without keeping unloaded items alive. Setting IconInfo
 * starts or restarts a DispatcherTimer for that item. When the timer fires, the current image goes
 * into AlternateIcon or NormalIcon, depending on IsMultilayer, and the matching fade state is
 * entered. Mouse handlers are attached on Loaded and removed on Unloaded, where the timer is also
 * stopped and dead references are pruned.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCMultiLayerImageControlItem : ListBoxItem
    {
        /// <summary>
        /// Null means no icon change is pending; IconAnimation and Unloaded set it back to null.
        /// </summary>
        private DispatcherTimer timer = null;
        /// <summary>
        /// Shared by all instances and used from UI-thread handlers; each constructor adds an
        /// entry, and only CleanWeakReferences removes dead ones.
        /// </summary>
        private static List<WeakReference> itemList;

        #region Dependency Properties

        public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register("IsLocked", typeof(bool), typeof(SiCMultiLayerImageControlItem));
        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        public static readonly DependencyProperty IconInfoProperty = DependencyProperty.Register("IconInfo", typeof(ImageSource), typeof(SiCMultiLayerImageControlItem), new FrameworkPropertyMetadata(IconInfoChanged));
        public ImageSource IconInfo
        {
            get { return (ImageSource)GetValue(IconInfoProperty); }
            set 
            { 
                SetValue(IconInfoProperty, value);

            }
        }

        /// <summary>
        /// The first change, with no timer pending, waits 300 ms; a change while one is pending
        /// switches to 150 ms and restarts the countdown. For example, IconInfo set at 0 ms and
        /// again at 100 ms swaps the icon at 250 ms, and IconAnimation then reads IconInfo, so only
        /// the second image is shown.
        /// </summary>
        private static void IconInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMultiLayerImageControlItem icon = sender as SiCMultiLayerImageControlItem;

            ImageSource imageSource = args.NewValue as ImageSource;

            SiCRestorationElementSelectorInfoViewModel element = icon.DataContext as SiCRestorationElementSelectorInfoViewModel;
            bool multiMimix = element != null && element.IsMultilayer;
            bool isMouseOver = (args.OldValue != null);          

            if (icon.timer == null)
            {
                icon.activate(300);
            }
            else
            {
                icon.activate(150);
            }
        }

        public static readonly DependencyProperty NormalIconProperty = DependencyProperty.Register("NormalIcon", typeof(ImageSource), typeof(SiCMultiLayerImageControlItem));
        public ImageSource NormalIcon
        {
            get { return (ImageSource)GetValue(NormalIconProperty); }
            set { SetValue(NormalIconProperty, value); }
        }

        public static readonly DependencyProperty AlternateIconProperty = DependencyProperty.Register("AlternateIcon", typeof(ImageSource), typeof(SiCMultiLayerImageControlItem));
        public ImageSource AlternateIcon
        {
            get { return (ImageSource)GetValue(AlternateIconProperty); }
            set { SetValue(AlternateIconProperty, value); }
        }

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(SiCMultiLayerImageControlItem), new FrameworkPropertyMetadata(IsActiveChanged));
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Only an item whose element is on the CENTER layer and whose type is neither SPACE nor
        /// NONE reacts, switching between "Hidden" and "UnHidden" with a transition; other items
        /// ignore IsActive.
        /// </summary>
        private static void IsActiveChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMultiLayerImageControlItem icon = sender as SiCMultiLayerImageControlItem;
            if (icon != null)
            {
                if (icon.GetElementLayer(icon).Equals(VelleVan.Consts.SiERestorationElementLayer.CENTER) && !icon.GetElementType(icon).Equals(EInterfaceRestorationType.SPACE) && !icon.GetElementType(icon).Equals(EInterfaceRestorationType.NONE))
                {
                    bool state = (bool)args.NewValue;

                    if (!state)
                    {
                        VisualStateManager.GoToState(icon, "Hidden", true);
                    }
                    else
                    {
                        VisualStateManager.GoToState(icon, "UnHidden", true);
                    }
                }
            }
        }

        #endregion

        #region Weak Reference Control
        
        static SiCMultiLayerImageControlItem()
        {
            itemList = new List<WeakReference>();
        }


        /// <summary>
        /// Walks backwards so removing an entry does not skip the one after it.
        /// </summary>
        private static void CleanWeakReferences()
        {
            for (int i = itemList.Count - 1; i >= 0; --i)
            {
                WeakReference weakRef = itemList[i];
                if (!weakRef.IsAlive)
                {
                    itemList.Remove(weakRef);
                }
            }
        }

        /// <summary>
        /// Each item is registered as soon as it is built, before it is loaded; its dead entry is
        /// pruned only when some item later unloads.
        /// </summary>
        public SiCMultiLayerImageControlItem()
        {
            itemList.Add(new WeakReference(this));

            Loaded += SiCMultiLayerImageControl_Loaded;
            Unloaded += new RoutedEventHandler(SiCMultiLayerImageControlItem_Unloaded);
        }

        /// <summary>
        /// Removing the mouse handlers balances Loaded, which adds them again each time the item is
        /// loaded, so a reloaded item does not receive them twice. Stopping the timer drops any
        /// pending icon swap.
        /// </summary>
        void SiCMultiLayerImageControlItem_Unloaded(object sender, RoutedEventArgs e)
        {
            MouseEnter -= SiCMultiLayerImageControl_MouseEnter;
            MouseLeave -= SiCMultiLayerImageControl_MouseLeave;
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
            CleanWeakReferences();
        }
        #endregion

        #region Version 1.1: MouseOver Event

        /// <summary>
        /// Sets the starting look without transitions: a hidden CENTER-layer element goes straight
        /// to "Hidden", and the icon comes from the resource helper rather than from IconInfo. The
        /// DataContext is expected to be a restoration element view model here, since IsMultilayer
        /// is read without a null check.
        /// </summary>
        void SiCMultiLayerImageControl_Loaded(object sender, RoutedEventArgs e)
        {
            MouseEnter += SiCMultiLayerImageControl_MouseEnter;
            MouseLeave += SiCMultiLayerImageControl_MouseLeave;

            bool visibility = GetVisibilityState(sender);
         
            if (!visibility)
            {
                if (GetElementLayer(sender).Equals(VelleVan.Consts.SiERestorationElementLayer.CENTER))
                {
                    VisualStateManager.GoToState(this, "Hidden", false);
                }
            }

            ListBoxItem item = sender as ListBoxItem;
            SiCRestorationElementSelectorInfoViewModel element = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
            bool multi = element.IsMultilayer;

            if (multi)
            {
                AlternateIcon = this.GetImageSource(sender, true);
                VisualStateManager.GoToState(item, "FadeToAlternate", false);
            }
            else
            {
                NormalIcon = this.GetImageSource(sender, false);
                VisualStateManager.GoToState(item, "FadeToNormal", false);
            }
        }

        /// <summary>
        /// The delay is in milliseconds. An existing timer is reused with a new interval, and Stop
        /// then Start restarts its countdown, so the swap happens one full delay after the last
        /// call.
        /// </summary>
        public void activate(int delay)
        {
            if (timer == null)
            {
                timer = new DispatcherTimer(
                  new TimeSpan(0, 0, 0, 0, delay),
                  DispatcherPriority.Normal,
                  IconAnimation,
                  this.Dispatcher);
            }
            else
            {
                timer.Interval = new TimeSpan(0, 0, 0, 0, delay);
            }

            TimerRestart();
        }

        private void TimerRestart()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Start();
            }
        }

        /// <summary>
        /// The image is read when the timer fires, not when IconInfo was set. The timer is stopped
        /// and cleared only inside the element branch, so without a restoration element view model
        /// it keeps firing at each interval.
        /// </summary>
        private void IconAnimation(object sender, EventArgs args)
        {
            ImageSource image = IconInfo;
            SiCRestorationElementSelectorInfoViewModel element = DataContext as SiCRestorationElementSelectorInfoViewModel;

            if (element != null)
            {
                bool multi = element.IsMultilayer;

                if (multi)
                {
                    AlternateIcon = image;
                    VisualStateManager.GoToState(this, "FadeToAlternate", true);
                }
                else
                {
                    NormalIcon = image;
                    VisualStateManager.GoToState(this, "FadeToNormal", true);
                }

                timer.Stop();

                timer = null;
            }
        }

        /// <summary>
        /// Acts only for elements with a tooth number above 0 that are visible. TOP shows nothing,
        /// TOP_CENTER shows "ArrowUp" on this item and CENTER shows "ArrowDown" on it. BOTTOM and
        /// BASE instead set "ArrowDown" on the other visible items of the same group, not on this
        /// one.
        /// </summary>
        private void SiCMultiLayerImageControl_MouseEnter(object sender, MouseEventArgs e)
        {
            ListBoxItem item = sender as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel element = this.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (element != null)
                {
                    int actualToothNumber = element.ToothNumber;
                    int lastBridgeToothNumber = element.LastBridgeToothNumber;
                    SiERestorationElementLayer elementLayer = element.ElementLayer;
                    EInterfaceRestorationType restorationType = element.Type;
                    bool visiblite = element.IsVisible;
                   

                    if (actualToothNumber > 0)
                    {
                        if (visiblite)
                        {
                            switch (elementLayer)
                            {
                                case SiERestorationElementLayer.TOP:
                                    break;
                                case SiERestorationElementLayer.TOP_CENTER:
                                    SetVisualState(this, "ArrowUp", true);
                                    break;
                                case SiERestorationElementLayer.CENTER:
                                    SetVisualState(this, "ArrowDown", true);
                                    break;
                                case SiERestorationElementLayer.BOTTOM:
                                case SiERestorationElementLayer.BASE:
                                    SetStatesInGroup(actualToothNumber, lastBridgeToothNumber, "ArrowDown");
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets this item, and every other live item of the same group, to "Basic", whatever
        /// their visibility. The group rule is the one used by SetStatesInGroup.
        /// </summary>
        private void SiCMultiLayerImageControl_MouseLeave(object sender, MouseEventArgs e)
        {
            int actualToothNumber = GetToothNumber(sender);
            int lastBridgeToothNumber = GetLastBridgeToothNumber(sender);
            bool visiblity = GetVisibilityState(sender);
            
            if (actualToothNumber > 0)
            {
                SetVisualState(this, "Basic", true);

                foreach (WeakReference weakRef in itemList)
                {
                    if (weakRef.IsAlive)
                    {
                        SiCMultiLayerImageControlItem item = weakRef.Target as SiCMultiLayerImageControlItem;
                        if (item != null)
                        {
                           
                            if (actualToothNumber.Equals(GetToothNumber(item)) && !item.Equals(this))
                            {
                                if ((lastBridgeToothNumber > 0 && lastBridgeToothNumber.Equals(GetLastBridgeToothNumber(item))) || (lastBridgeToothNumber <= 0 && GetLastBridgeToothNumber(item) < 1))
                                {
                                    SetVisualState(item, "Basic", true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Group members share the tooth number, and either the same positive last-bridge tooth
        /// number or none at all. For example, with tooth 3 and last 5, an item with tooth 3 and
        /// last 5 changes, while one with tooth 3 and last 0 does not; with last 0, only tooth-3
        /// items whose last number is below 1 change. This item and invisible items are skipped.
        /// </summary>
        private void SetStatesInGroup(int actualToothNumber, int lastToothNumber, string selectedState)
        {
            foreach (WeakReference weakRef in itemList)
            {
                if (weakRef.IsAlive)
                {
                    SiCMultiLayerImageControlItem item = weakRef.Target as SiCMultiLayerImageControlItem;
                    if (item != null)
                    {
                        if (actualToothNumber.Equals(GetToothNumber(item)) && !item.Equals(this))
                        {
                            if ((lastToothNumber > 0 && lastToothNumber.Equals(GetLastBridgeToothNumber(item))) || (lastToothNumber <= 0 && GetLastBridgeToothNumber(item) < 1))
                            {
                                bool itemVisibilityState = GetVisibilityState(item);
                                if (itemVisibilityState)
                                {
                                    SetVisualState(item, selectedState, true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for anything that is not a ListBoxItem carrying the view model; callers need a
        /// value above 0, so 0 reads as no tooth.
        /// </summary>
        private int GetToothNumber(object listBoxItem)
        {
            int toothNumber = 0;
            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel element = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (element != null)
                {
                    toothNumber = element.ToothNumber;
                }
            }
            return toothNumber;
        }

        private int GetLastBridgeToothNumber(object listBoxItem)
        {
            int encodeNumber = 0;
            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel element = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (element != null)
                {
                    encodeNumber = element.LastBridgeToothNumber;
                }
            }

            return encodeNumber;
        }

        /// <summary>
        /// True only when the element's IsVisible is true; anything without the view model counts
        /// as not visible.
        /// </summary>
        private bool GetVisibilityState(object listBoxItem)
        {
            bool visibility = false;
            bool? visibilityState = false;
            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel element = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (element != null)
                {
                    visibilityState = element.IsVisible;
                }
            }

            if (visibilityState == true)
            {
                visibility = true;
            }

            return visibility;
        }

        /// <summary>
        /// The argument is only checked to be a ListBoxItem; the layer is read from this item's own
        /// DataContext, defaulting to TOP.
        /// </summary>
        private SiERestorationElementLayer GetElementLayer(object listBoxItem)
        {
            SiERestorationElementLayer layer = SiERestorationElementLayer.TOP;
            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel element = this.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (element != null)
                {
                    layer = element.ElementLayer;
                }
            }
            return layer;
        }

        /// <summary>
        /// Like GetElementLayer, reads this item's DataContext and defaults to NONE.
        /// </summary>
        private EInterfaceRestorationType GetElementType(object listBoxItem)
        {
            EInterfaceRestorationType type = EInterfaceRestorationType.NONE;
            ListBoxItem item = listBoxItem as ListBoxItem;
            if (item != null)
            {
                SiCRestorationElementSelectorInfoViewModel element = this.DataContext as SiCRestorationElementSelectorInfoViewModel;
                if (element != null)
                {
                    type = element.Type;
                }
            }
            return type;
        }

        /// <summary>
        /// Tooth numbers are turned into text and parsed as uint, so a negative number makes the
        /// method return null; for example ToothNumber -1 gives "-1", which fails to parse. If
        /// loading the "IDI_"-prefixed resource yields null, the dummy icon found through
        /// TryFindResource is used instead, and that lookup may itself be null.
        /// </summary>
        private ImageSource GetImageSource(object listBoxItem, bool multilayer)
        {
            ListBoxItem item = listBoxItem as ListBoxItem;
            SiCRestorationElementSelectorInfoViewModel element = DataContext as SiCRestorationElementSelectorInfoViewModel;
            uint actualToothNumber;
            if (!uint.TryParse(string.Format("{0}", element.ToothNumber), out actualToothNumber))
            {
                return null;
            }
            uint lastToothNumber;
            if (!uint.TryParse(string.Format("{0}", element.LastBridgeToothNumber), out lastToothNumber))
            {
                return null;
            }
            object image = Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");
            string restorationElementName = SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper.SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(actualToothNumber, lastToothNumber, element.Type, element.DesignMode, multilayer, element.ElementLayer,
                                                                                                     SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper.SiEImageType.BitmapImage,
                                                                                                     true, VelleVan.Consts.SiEJawInfo.SINGLE);


            return (ImageSource)(SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper.SiCRestorationElementsResourceNamesHelper.LoadResource("IDI_" + restorationElementName) ?? image);
        }

        private void SetVisualState(SiCMultiLayerImageControlItem item, string state, bool transition)
        {
            VisualStateManager.GoToState(item, state, transition);
        }
        #endregion
    }
}
