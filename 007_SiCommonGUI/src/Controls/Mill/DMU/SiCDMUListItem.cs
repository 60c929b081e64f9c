/*
 * Defines a ListBoxItem for a DMU magazine slot that exposes the slot's bur collection, selection
 * index, selected bur, slot number and material colour as dependency properties for its template.
 * Values bound to ItemSourceData and SelectionIndexData are relayed to ItemSource and
 * SelectionIndex with SetCurrentValue. The template can therefore bind to the second pair while
 * bindings on the first pair stay in place. MouseInside drives the MouseOver and Normal visual
 * states, and disabling the item deselects it. A left click on an item that is already selected
 * deselects it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill.DMU
{
    internal class SiCDMUListItem : ListBoxItem
    {
        /// <summary>
        /// Registers all dependency properties in one place; the public static fields are assigned
        /// only here. Both index properties default to -1, the ListBox convention for no selection.
        /// </summary>
        static SiCDMUListItem()
        {
            ItemSourceDataProperty = DependencyProperty.Register("ItemSourceData",
                typeof(ObservableCollection<SiCMillDMUMagazineBur>),
                typeof(SiCDMUListItem), new FrameworkPropertyMetadata(ItemSourceDataPropertyChanged, new CoerceValueCallback(ItemSourceDataCoerceValue)));

            ItemSourceProperty = DependencyProperty.Register("ItemSource",
                typeof(ObservableCollection<SiCMillDMUMagazineBur>),
                typeof(SiCDMUListItem), new FrameworkPropertyMetadata(ItemSourcePropertyChanged, new CoerceValueCallback(ItemSourceCoerceValue)));

            SelectionIndexDataProperty = DependencyProperty.Register("SelectionIndexData",
                typeof(int),
                typeof(SiCDMUListItem), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.None, SelectionIndexDataPropertyChanged, new CoerceValueCallback(SelectionIndexDataCoerceValue)));

            SelectionIndexProperty = DependencyProperty.Register("SelectionIndex",
                typeof(int),
                typeof(SiCDMUListItem), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.None, SelectionIndexPropertyChanged, new CoerceValueCallback(SelectionIndexCoerceValue)));

            SelectedElementProperty = DependencyProperty.Register("SelectedElement", typeof(SiCMillDMUMagazineBur), typeof(SiCDMUListItem));

            // MouseInside
            MouseInsideProperty = DependencyProperty.Register("MouseInside", typeof(bool),
             typeof(SiCDMUListItem),
             new FrameworkPropertyMetadata(false, new PropertyChangedCallback(MouseInsidePropertyChanged), new CoerceValueCallback(MouseInsideCoerceValue)));

            ItemIndexProperty = DependencyProperty.Register("ItemIndex", typeof(int), typeof(SiCDMUListItem));
            
            MaterialColorProperty = DependencyProperty.Register("MaterialColor", typeof(SiEMaterialClassMPGroupColor), typeof(SiCDMUListItem), new PropertyMetadata(SiEMaterialClassMPGroupColor.None));

            // Makes the item look up the implicit style keyed by its own type instead of the
            // ListBoxItem style, so a style for this key has to supply its template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDMUListItem), new FrameworkPropertyMetadata(typeof(SiCDMUListItem)));
        }

        public SiCDMUListItem()
            : base()
        {
            // The IsEnabledChanged handler is attached on Loaded and removed on Unloaded, so an
            // unloaded item no longer reacts to enable changes.
            Loaded += SiCDMUListItem_Loaded;
            Unloaded += SiCDMUListItem_Unloaded;
        }

        private void SiCDMUListItem_Unloaded(object sender, RoutedEventArgs e)
        {
            IsEnabledChanged -= SiCDMUListItem_IsEnabledChanged;

        }

        private void SiCDMUListItem_Loaded(object sender, RoutedEventArgs e)
        {
            IsEnabledChanged += SiCDMUListItem_IsEnabledChanged;

        }

        private void SiCDMUListItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // SetCurrentValue keeps any binding on IsSelected in place. Enabling the item again
            // does not restore the selection.
            if (!IsEnabled)
              SetCurrentValue(IsSelectedProperty, false);
        }


        #region ItemSourceData

        [System.ComponentModel.Description("enthält die ItemSource für die innere Listbox im Expander")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public ObservableCollection<SiCMillDMUMagazineBur> ItemSourceData
        {
            get
            {
                return (ObservableCollection<SiCMillDMUMagazineBur>)GetValue(ItemSourceDataProperty);
            }
            set
            {
                SetValue(ItemSourceDataProperty, value);
            }
        }

        public static readonly DependencyProperty ItemSourceDataProperty;

        /// <summary>
        /// Forwards each non-null collection to ItemSource. A null value is not forwarded, so
        /// ItemSource keeps the collection it had before.
        /// </summary>
        private static void ItemSourceDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCDMUListItem;
            if (element != null && args.NewValue != null)
            {
                ObservableCollection<SiCMillDMUMagazineBur> newValue = (ObservableCollection<SiCMillDMUMagazineBur>)args.NewValue;
                element.SetCurrentValue(ItemSourceProperty, newValue);
            }
        }

        private static object ItemSourceDataCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }
        #endregion ItemSourceData

        #region ItemSource

        [System.ComponentModel.Description("enthält die ItemSource für die innere Listbox im Expander")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public ObservableCollection<SiCMillDMUMagazineBur> ItemSource
        {
            get
            {
                return (ObservableCollection<SiCMillDMUMagazineBur>)GetValue(ItemSourceProperty);
            }
            set
            {
                SetValue(ItemSourceProperty, value);
            }
        }

        public static readonly DependencyProperty ItemSourceProperty;

        private static void ItemSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCDMUListItem;
            if (element != null && args.NewValue != null)
            {
                ObservableCollection<SiCMillDMUMagazineBur> newValue = (ObservableCollection<SiCMillDMUMagazineBur>)args.NewValue;
            }
        }

        private static object ItemSourceCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }
        #endregion ItemSource

        #region SelectionIndexData

        [System.ComponentModel.Description("enthält den Selektionsindex für die innere Listbox")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public int SelectionIndexData
        {
            get
            {
                return (int)GetValue(SelectionIndexDataProperty);
            }
            set
            {
                SetValue(SelectionIndexDataProperty, value);
            }
        }

        public static readonly DependencyProperty SelectionIndexDataProperty;

        private static void SelectionIndexDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }
        
        /// <summary>
        /// Passes every incoming index straight to SelectionIndex, then returns UnsetValue, which
        /// makes the property system reject the new value. SelectionIndexData itself therefore
        /// stays at its default of -1, and its changed callback is never reached. For example,
        /// binding 3 leaves SelectionIndexData at -1 and sets SelectionIndex to 3.
        /// </summary>
        private static object SelectionIndexDataCoerceValue(DependencyObject sender, object baseValue)
        {
            var element = sender as SiCDMUListItem;
            element.SetCurrentValue(SelectionIndexProperty, baseValue);
            return DependencyProperty.UnsetValue;
        }
 
        #endregion SelectionIndexData

        #region SelectionIndex

        [System.ComponentModel.Description("enthält den Selektionsindex für die innere Listbox")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public int SelectionIndex
        {
            get
            {
                return (int)GetValue(SelectionIndexProperty);
            }
            set
            {
                SetValue(SelectionIndexProperty, value);
            }
        }

        public static readonly DependencyProperty SelectionIndexProperty;

        private static void SelectionIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCDMUListItem;
            if (element != null && args.NewValue != null)
            {
                int newValue = (int)args.NewValue;
            }
        }

        private static object SelectionIndexCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion SelectionIndex

        #region SelectedElement

        /// <summary>
        /// Registered without metadata, so it defaults to null and has no callbacks. Nothing in
        /// this class assigns it; it only carries a value set from outside.
        /// </summary>
        public static readonly DependencyProperty SelectedElementProperty;

        [System.ComponentModel.Description("Der selektierte Bohrer")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public SiCMillDMUMagazineBur SelectedElement
        {
            get
            {
                return (SiCMillDMUMagazineBur)GetValue(SelectedElementProperty);
            }
            set
            {
                SetValue(SelectedElementProperty, value);
            }
        }
        #endregion SelectedElement


        #region MouseInside

        [System.ComponentModel.Description("mouse inside ?")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public bool MouseInside
        {
            get
            {
                return (bool)GetValue(MouseInsideProperty);
            }
            set
            {
                SetValue(MouseInsideProperty, value);
            }
        }

        public static readonly DependencyProperty MouseInsideProperty;

        /// <summary>
        /// Visual states switch only while the item is enabled. A disabled item keeps its current
        /// state, and enabling it later does not re-evaluate MouseInside.
        /// </summary>
        private static void MouseInsidePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCDMUListItem;
            if (element != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (element.IsEnabled)
                {
                    if (newValue)
                        VisualStateManager.GoToState(element, "MouseOver", true);
                    else
                        VisualStateManager.GoToState(element, "Normal", true);
                }
            }
        }

        private static object MouseInsideCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion MouseInside

        #region ItemIndex

        /// <summary>
        /// Registered without metadata, so the slot number is 0 until it is set from outside.
        /// </summary>
        public static readonly DependencyProperty ItemIndexProperty;

        [System.ComponentModel.Description("enthält den ItemIndex (Slotnummer)")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public int ItemIndex
        {
            get
            {
                return (int)GetValue(ItemIndexProperty);
            }
            set
            {
                SetValue(ItemIndexProperty, value);
            }
        }
        #endregion ItemIndex

        #region Materialfarbe

        /// <summary>
        /// Defaults to None. Unlike the toggle button's Material property, no callback here turns
        /// the colour into a visual state.
        /// </summary>
        public static readonly DependencyProperty MaterialColorProperty;

        [System.ComponentModel.Description("Materialfarbe")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public SiEMaterialClassMPGroupColor MaterialColor
        {
            get
            {
                return (SiEMaterialClassMPGroupColor)GetValue(MaterialColorProperty);
            }
            set
            {
                SetValue(MaterialColorProperty, value);
            }
        }
        #endregion Material

        /// <summary>
        /// A click on a selected item clears it. A click on an unselected item goes through the
        /// normal ListBoxItem handling, which selects it.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            {
                // Walks up from the element actually clicked to the nearest ListBoxItem. If the
                // template hosts an inner ListBox bound to ItemSource, the item found can be an
                // inner one rather than this item, and the same deselect rule then applies to it.
                DependencyObject dep = (DependencyObject)e.OriginalSource;

                // iteratively traverse the visual tree
                while ((dep != null) && !(dep is ListBoxItem))
                {
                    dep = VisualTreeHelper.GetParent(dep);
                }

                // A click with no ListBoxItem above it in the visual tree returns without calling
                // the base handler.
                if (dep == null)
                    return;

                ListBoxItem item = (ListBoxItem)dep;
                if (item.IsSelected)
                {
                    item.IsSelected = !item.IsSelected;
                    // The event is marked handled before the base call below, so the base
                    // ListBoxItem handling, which skips handled clicks, does not select the item
                    // again.
                    e.Handled = true;
                }
            }
            base.OnMouseLeftButtonDown(e);
        }
    }
}
