using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenraNo.Base;
using FenraNo.Diagnostics;

namespace FenraNo.StepMenu
{
    /// <summary>
    /// View model of a step menu: its items of function type T, the key that places it and its
    /// offset from that place.
    /// </summary>
    public class SiCStepMenuProxy<T> : SiCSelectableItemsNotifyObject<object, SiCStepMenuItemProxy<T>>
    {
        // The offsets of the menu for the acquisition fields and the others, with and without the
        // dock bar, are the layout's: Thickness resources of these names that the main window finds.
        public static Thickness AcquireObjectListFieldPositionOffset => GetLayoutOffset(nameof(AcquireObjectListFieldPositionOffset));
        public static Thickness AcquireObjectListFieldPositionOffsetNoDockBar => GetLayoutOffset(nameof(AcquireObjectListFieldPositionOffsetNoDockBar));
        public static Thickness AcquireFieldPositionOffset => GetLayoutOffset(nameof(AcquireFieldPositionOffset));
        public static Thickness AcquireFieldPositionOffsetNoDockBar => GetLayoutOffset(nameof(AcquireFieldPositionOffsetNoDockBar));
        public static Thickness DefaultPositionOffset => GetLayoutOffset(nameof(DefaultPositionOffset));
        public static Thickness ReducedPositionOffset => GetLayoutOffset(nameof(ReducedPositionOffset));

        /// <summary>
        /// The offset of that name in the main window's resources; none where the layout names none.
        /// </summary>
        private static Thickness GetLayoutOffset(string name)
        {
            object offset = Application.Current?.MainWindow?.TryFindResource(name);
            return offset is Thickness ? (Thickness)offset : new Thickness(0);
        }

        public static readonly DependencyProperty AreOptionalsExpandedProperty =
            DependencyProperty.Register(
                "AreOptionalsExpanded",
                typeof(bool),
                typeof(SiCStepMenuProxy<T>),
                new FrameworkPropertyMetadata(false, OnAreOptionalsExpandedChanged));

        public static readonly DependencyProperty PositionOffsetProperty =
            DependencyProperty.Register(
                "PositionOffset",
                typeof(Thickness),
                typeof(SiCStepMenuProxy<T>),
                new FrameworkPropertyMetadata(new Thickness(0)));

        // GuiElementKey, IsVisible and IsEnabled are plain properties of the base; their values
        // are mirrored here so that DependencyPropertyChanged reports them too.
        public static readonly DependencyProperty GuiElementKeyProperty =
            DependencyProperty.Register("GuiElementKey", typeof(object), typeof(SiCStepMenuProxy<T>));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(SiCStepMenuProxy<T>), new PropertyMetadata(true));

        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SiCStepMenuProxy<T>), new PropertyMetadata(true));

        /// <summary>
        /// Raised for each change of a dependency property of the menu.
        /// </summary>
        public event Action<DependencyObject, DependencyPropertyChangedEventArgs> DependencyPropertyChanged;

        public bool CanOptionalsCollapse { get; set; } = true;

        public SiEOptionalsExpanderType OptionalsExpanderType { get; set; }

        public bool IsPinable { get; set; }

        public SiEPositionOffsetType PositionOffsetType { get; set; }

        public bool IsPrimaryVisibility { get; set; }

        public bool AreOptionalsExpanded
        {
            get { return (bool)GetValue(AreOptionalsExpandedProperty); }
            set { SetValue(AreOptionalsExpandedProperty, value); }
        }

        public Thickness PositionOffset
        {
            get { return (Thickness)GetValue(PositionOffsetProperty); }
            set { SetValue(PositionOffsetProperty, value); }
        }

        /// <summary>
        /// A step menu is identified by the key that places it.
        /// </summary>
        public override object ItemKey
        {
            get { return GuiElementKey; }
        }

        /// <summary>
        /// Returns the item with the given function, or null.
        /// </summary>
        public SiCStepMenuItemProxy<T> GetItem(T menuItemFunction)
        {
            return Items.FirstOrDefault(item => EqualityComparer<T>.Default.Equals(item.MenuItemFunction, menuItemFunction));
        }

        public string MemberToString(bool sourceCodeMode)
        {
            return SiCMessageMemberFormat.MemberToString(this, sourceCodeMode);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(GuiElementKey): SetValue(GuiElementKeyProperty, GuiElementKey); break;
                case nameof(IsVisible): SetValue(IsVisibleProperty, IsVisible); break;
                case nameof(IsEnabled): SetValue(IsEnabledProperty, IsEnabled); break;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            DependencyPropertyChanged?.Invoke(this, e);
        }

        protected virtual void OnAreOptionalsExpandedPropertyChanged(bool oldValue, bool newValue)
        {
            OnPropertyChanged(nameof(AreOptionalsExpanded));
        }

        private static void OnAreOptionalsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SiCStepMenuProxy<T>)d).OnAreOptionalsExpandedPropertyChanged((bool)e.OldValue, (bool)e.NewValue);
        }
    }
}
