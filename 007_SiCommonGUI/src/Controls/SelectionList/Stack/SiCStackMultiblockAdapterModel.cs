/*
 * Holds the slot display state for a multiblock adapter selection list, and builds or finds the
 * item view models for it. The eight slot states and the two slot visibilities are WPF dependency
 * properties, so templates can bind to them and they take part in property change notification.
 * When the base list processes a SiSMultiblockAdapterItemInfo, CreateItemModel supplies a fresh
 * view model. GetItemModel looks for an existing one and leaves the matching to a comparer that a
 * factory picks for that info.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.Stack;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;
using System.Windows;
using System.ComponentModel;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Items of this list are described by SiSMultiblockAdapterItemInfo, and the Items collection
    /// searched in GetItemModel comes from the base class.
    /// </summary>
    public class SiCStackMultiblockAdapterModel : SiCSelectionListModel<SiSMultiblockAdapterItemInfo>
    {
        /// <summary>
        /// The registered name equals the CLR wrapper name, which XAML and bindings rely on. The
        /// default is Closed, and the metadata has no change callback or coercion, so a new value
        /// is only stored and propagated.
        /// </summary>
        public static readonly DependencyProperty Slot1_SlotStateProperty = DependencyProperty.Register("Slot1_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 1</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot1_SlotState")]
        public SiEMultiBlockAdapterItemState Slot1_SlotState
        {
            // GetValue returns object, so the cast depends on the registered property type, which
            // makes SetValue reject values that are not SiEMultiBlockAdapterItemState.
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot1_SlotStateProperty); }
            // XAML and bindings call SetValue on the dependency property directly, so any logic
            // added to this setter would be skipped for them.
            set { SetValue(Slot1_SlotStateProperty, value); }
        }

        /// <summary>
        /// Slots 2 to 8 repeat the pattern of slot 1, each with its own registered name and a
        /// Closed default.
        /// </summary>
        public static readonly DependencyProperty Slot2_SlotStateProperty = DependencyProperty.Register("Slot2_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 2</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot2_SlotState")]
        public SiEMultiBlockAdapterItemState Slot2_SlotState
        {
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot2_SlotStateProperty); }
            set { SetValue(Slot2_SlotStateProperty, value); }
        }

        public static readonly DependencyProperty Slot3_SlotStateProperty = DependencyProperty.Register("Slot3_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 3</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot3_SlotState")]
        public SiEMultiBlockAdapterItemState Slot3_SlotState
        {
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot3_SlotStateProperty); }
            set { SetValue(Slot3_SlotStateProperty, value); }
        }

        public static readonly DependencyProperty Slot4_SlotStateProperty = DependencyProperty.Register("Slot4_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 4</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot4_SlotState")]
        public SiEMultiBlockAdapterItemState Slot4_SlotState
        {
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot4_SlotStateProperty); }
            set { SetValue(Slot4_SlotStateProperty, value); }
        }

        public static readonly DependencyProperty Slot5_SlotStateProperty = DependencyProperty.Register("Slot5_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 5</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot5_SlotState")]
        public SiEMultiBlockAdapterItemState Slot5_SlotState
        {
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot5_SlotStateProperty); }
            set { SetValue(Slot5_SlotStateProperty, value); }
        }

        public static readonly DependencyProperty Slot6_SlotStateProperty = DependencyProperty.Register("Slot6_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 6</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot6_SlotState")]
        public SiEMultiBlockAdapterItemState Slot6_SlotState
        {
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot6_SlotStateProperty); }
            set { SetValue(Slot6_SlotStateProperty, value); }
        }

        /// <summary>
        /// The state of slots 7 and 8 is stored even when their visibility is Collapsed, because
        /// state and visibility are independent properties.
        /// </summary>
        public static readonly DependencyProperty Slot7_SlotStateProperty = DependencyProperty.Register("Slot7_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 7</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot7_SlotState")]
        public SiEMultiBlockAdapterItemState Slot7_SlotState
        {
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot7_SlotStateProperty); }
            set { SetValue(Slot7_SlotStateProperty, value); }
        }

        public static readonly DependencyProperty Slot8_SlotStateProperty = DependencyProperty.Register("Slot8_SlotState", typeof(SiEMultiBlockAdapterItemState), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(SiEMultiBlockAdapterItemState.Closed));

        /// <summary>Slot-Status 8</summary>
        [Browsable(true), Category("Evvovik"), Description("Slot8_SlotState")]
        public SiEMultiBlockAdapterItemState Slot8_SlotState
        {
            get { return (SiEMultiBlockAdapterItemState)GetValue(Slot8_SlotStateProperty); }
            set { SetValue(Slot8_SlotStateProperty, value); }
        }

        /// <summary>Sichtbarkeitssteuerung für Slot7 im Preform-Template</summary>
        [Browsable(true), Category("Evvovik"), Description("Sichtbarkeitssteuerung für Slot7")]
        public Visibility Slot7Visibility
        {
            // Hidden keeps the slot's space in the layout, while Collapsed removes it.
            get { return (Visibility)GetValue(Slot7VisibilityProperty); }
            set { SetValue(Slot7VisibilityProperty, value); }
        }

        /// <summary>
        /// The default is Visible, so slot 7 shows unless a template or caller sets it otherwise.
        /// Only slots 7 and 8 have such a switch.
        /// </summary>
        public static readonly DependencyProperty Slot7VisibilityProperty = DependencyProperty.Register("Slot7Visibility", typeof(Visibility), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>Sichtbarkeitssteuerung für Slot8 im Preform-Template</summary>
        [Browsable(true), Category("Evvovik"), Description("Sichtbarkeitssteuerung für Slot8")]
        public Visibility Slot8Visibility
        {
            get { return (Visibility)GetValue(Slot8VisibilityProperty); }
            set { SetValue(Slot8VisibilityProperty, value); }
        }

        /// <summary>
        /// Like slot 7, the default is Visible.
        /// </summary>
        public static readonly DependencyProperty Slot8VisibilityProperty = DependencyProperty.Register("Slot8Visibility", typeof(Visibility), typeof(SiCStackMultiblockAdapterModel), new FrameworkPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SiCStackMultiblockAdapterModel()
        {
        }

        /// <summary>
        /// Erzeugung des Items
        /// </summary>
        /// <param name="info">Item-Informationen</param>
        /// <returns>Item</returns>
        protected override SiISelectionListItem CreateItemModel(SiSMultiblockAdapterItemInfo info)
        {
            // Multiblock-Erzeugung
            SiCMultiblockAdapterItemInfoViewModel multiblockAdapterItemModel = new SiCMultiblockAdapterItemInfoViewModel();
            // info is not read here, so each call yields a new view model with whatever state its
            // constructor sets.
            return multiblockAdapterItemModel;
        }

        /// <summary>
        /// ViewModel für ein Element ermitteln
        /// </summary>
        /// <param name="info">Daten eines Elements, dessen ViewModel gesucht werden soll.</param>
        /// <returns>gefundenes ViewModel; <b>null</b>, wenn es nicht enthalten ist</returns>
        protected override SiISelectionListItem GetItemModel(SiSMultiblockAdapterItemInfo info)
        {
            // The factory chooses the comparer from info, so the matching rule can differ for each
            // kind of item info.
            SiISelectionListItemViewModelComparer comparer = SiCItemViewModelComparerFactory.CreateComparer(info);

            if (comparer == null)
            {
                // Without a comparer nothing can be matched, so the result is the same null as
                // when no item is found.
                return null;
            }

            // This is a linear scan in Items order, and if several items match, the first one is
            // returned.
            foreach (SiISelectionListItem item in Items)
            {
                // Compare gets the existing item and the incoming info, and a true result means
                // they describe the same element.
                if (comparer.Compare(item, info))
                {
                    return item;
                }
            }

            // This is reached both for an empty list and when no item matches.
            return null;
        }

        /// <summary>
        /// zeigt an ob der Slot-Status auf der Innenzeichnung angezeigt werden soll
        /// </summary>
        public override bool ShowOnCrystalLayer()
        {
            // This is always true, so the slot state of this list is shown on the crystal layer
            // whatever its contents.
            return true;
        }
    }
}
