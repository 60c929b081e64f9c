/*
 * A WPF tooltip that shows a filtered, sorted and grouped view over the shared
 * RestorationToolTipModel.Instance.RestorationInformations collection. The constructor wraps that
 * collection in a CollectionViewSource sorted by SortPriority and grouped by RestorationElementId.
 * The view is filtered by filterRestoration, with live filtering on RestorationElementId where the
 * view supports it. Assigning BridgeItems adds one summary entry (tooth, multilayer, guide or
 * bridge) to the shared collection, keyed by the items' BridgeID and spanning their outer tooth
 * numbers, unless an entry of that kind with that ID already exists. The filter then admits
 * entries by matching RestorationElementId when BridgeName is empty, or by the bridge items' IDs
 * and tooth ranges when it is set.
 */
using FenraNo.CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip
{
    public class SiCRestorationToolTip : SiCToolTip
    {
        #region Member
        /// <summary>
        /// Registered without a default or callback; each instance's constructor assigns its own
        /// CollectionViewSource, so every tooltip has a separate view over the same shared
        /// collection.
        /// </summary>
        public static readonly DependencyProperty RestorationInformationsProperty = DependencyProperty.Register("RestorationInformations", typeof(CollectionViewSource), typeof(SiCRestorationToolTip), new FrameworkPropertyMetadata(null, null));

        /// <summary>
        /// An empty or null BridgeName puts the filter in single-element mode; any other value
        /// switches it to bridge mode, which also needs BridgeItems.
        /// </summary>
        public static readonly DependencyProperty BridgeNameProperty = DependencyProperty.Register("BridgeName", typeof(string), typeof(SiCRestorationToolTip), new FrameworkPropertyMetadata(string.Empty));
        /// <summary>
        /// WPF calls OnBridgeItemsChanged only when the property value is replaced, not when items
        /// are added to or removed from the same collection.
        /// </summary>
        public static readonly DependencyProperty BridgeItemsProperty = DependencyProperty.Register("BridgeItems", typeof(ICollection<object>), typeof(SiCRestorationToolTip), new FrameworkPropertyMetadata(null, OnBridgeItemsChanged));

        /// <summary>
        /// Changing this ID triggers a view refresh so that the filter is re-run against the new
        /// value.
        /// </summary>
        public static readonly DependencyProperty RestorationElementIdProperty = DependencyProperty.Register("RestorationElementId", typeof(string), typeof(SiCRestorationToolTip), new FrameworkPropertyMetadata(string.Empty, OnRestorationElementIdChanged));
        #endregion

        #region Properties
        [Browsable(true), Category("Evvovik"), Description("Sammlung der ToolTip-Elemente")]
        public CollectionViewSource RestorationInformations
        {
            get { return (CollectionViewSource)GetValue(RestorationInformationsProperty); }
            set { SetValue(RestorationInformationsProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("Name einer Brücke")]
        public string BridgeName
        {
            get { return (string)GetValue(BridgeNameProperty); }
            set { SetValue(BridgeNameProperty, value); }
        }
        [Browsable(true), Category("Evvovik"), Description("Collection mit RestorationItems einer Brücke")]
        public ICollection<object> BridgeItems
        {
            get { return (ICollection<object>)GetValue(BridgeItemsProperty); }
            set { SetValue(BridgeItemsProperty, value); }
        }
        /// <summary>
        /// Does nothing for a null or empty collection; otherwise it derives a tooth range and a
        /// restoration kind from the items and may add one entry to the shared model.
        /// </summary>
        static void OnBridgeItemsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is SiCRestorationToolTip Instance && Instance.BridgeItems != null && Instance.BridgeItems.Count > 0)
            {
                int OuterStartNumber;
                int OuterStopNumber;

                SiCBridgeItemsToTextMultiConverter Converter = new SiCBridgeItemsToTextMultiConverter();
                // When the converter returns exactly two numbers they are used as start and stop;
                // otherwise the range is the min and max ToothNumber of the view model items, e.g.
                // teeth 14, 15, 16 give 14..16. Min and Max throw if no item is of the view model
                // type.
                int[] OuterTeethNumbers = Converter.GetOuterNumbers(Instance.BridgeItems);
                if (OuterTeethNumbers.Length == 2)
                {
                    OuterStartNumber = OuterTeethNumbers[0];
                    OuterStopNumber = OuterTeethNumbers[1];
                }
                else
                {
                    OuterStartNumber = Instance.BridgeItems.OfType<SiCRestorationElementSelectorInfoComparableViewModel>()
                        .Min(x => x.ToothNumber);

                    OuterStopNumber = Instance.BridgeItems.OfType<SiCRestorationElementSelectorInfoComparableViewModel>()
                        .Max(x => x.ToothNumber);
                }
                // BridgeID ermitteln
                string BridgeID = null;

                // Flags are collected across all items, while BridgeID ends up as the value of the
                // last view model item in enumeration order.
                bool IsZ = false;
                bool IsMl = false;
                bool IsGuide = false;
                foreach (object Item in Instance.BridgeItems)
                {
                    if (Item is SiCRestorationElementSelectorInfoComparableViewModel Tmp)
                    {
                        if (Tmp.RestorationMode == SiERestorationMode.TOOTH)
                        {
                            IsZ = true;
                        }
                        if (Tmp.IsMultilayer)
                        {
                            IsMl = true;
                        }
                        if (Tmp.RestorationMode == SiERestorationMode.SPLINT)
                        {
                            IsGuide = true;
                        }
                        BridgeID = Tmp.BridgeID;
                    }
                }

                // The first set flag decides the kind: TOOTH wins over multilayer, multilayer over
                // SPLINT, and bridge is the fallback; items with one TOOTH and one multilayer
                // element yield only a tooth entry.
                if (IsZ)
                {
                    // Zahn
                    if (!RestorationToolTipModel.Instance.RestorationInformations
                        .OfType<SiCModelRestorationInformation>()
                        .Any(x => (x.RestorationElementId == BridgeID)))
                    {
                        // A tooth entry carries only the ID and no tooth range.
                        RestorationToolTipModel.Instance.RestorationInformations.Add(new SiCModelRestorationInformation()
                        {
                            RestorationElementId = BridgeID
                        });
                        return;
                    }
                }
                else if (IsMl)
                {
                    // Ml
                    if (!RestorationToolTipModel.Instance.RestorationInformations
                        .OfType<SiCMultiLayerRestorationInformation>()
                        .Any(x => (x.RestorationElementId == BridgeID)))
                    {
                        RestorationToolTipModel.Instance.RestorationInformations.Add(new SiCMultiLayerRestorationInformation()
                        {
                            RestorationElementId = BridgeID,
                            StartTooth = OuterStartNumber,
                            StopTooth = OuterStopNumber
                        });
                        return;
                    }
                }
                else if (IsGuide)
                {
                    // Chirurgischer Leitbehelf
                    if (!RestorationToolTipModel.Instance.RestorationInformations
                        .OfType<SiCGuideRestorationInformation>()
                        .Any(x => (x.RestorationElementId == BridgeID)))
                    {
                        // A single-tooth range such as 21..21 hides the range display; 21..23
                        // shows it.
                        Visibility RangeVisibility = OuterStartNumber == OuterStopNumber
                            ? Visibility.Collapsed
                            : Visibility.Visible;
                        RestorationToolTipModel.Instance.RestorationInformations.Add(new SiCGuideRestorationInformation()
                        {
                            RestorationElementId = BridgeID,
                            StartTooth = OuterStartNumber,
                            StopTooth = OuterStopNumber,
                            RangeVisibility = RangeVisibility
                        });
                        return;
                    }
                }
                else
                {
                    // Brücke
                    if (!RestorationToolTipModel.Instance.RestorationInformations
                        .OfType<SiCBridgeRestorationInformation>()
                        .Any(x => (x.RestorationElementId == BridgeID)))
                    {
                        // The duplicate check is per entry type, so a bridge entry is added only
                        // if no bridge entry with this BridgeID exists yet.
                        RestorationToolTipModel.Instance.RestorationInformations.Add(new SiCBridgeRestorationInformation()
                        {
                            RestorationElementId = BridgeID,
                            StartTooth = OuterStartNumber,
                            StopTooth = OuterStopNumber
                        });
                    }
                }
            }
        }

        [Browsable(true), Category("Evvovik"), Description("ID zur Filterung der ToolTip-Elemente")]
        public string RestorationElementId
        {
            get { return (string)GetValue(RestorationElementIdProperty); }
            set { SetValue(RestorationElementIdProperty, value); }
        }
        /// <summary>
        /// Refresh re-runs filterRestoration for every entry; it depends on RestorationInformations
        /// having been assigned by the constructor.
        /// </summary>
        static void OnRestorationElementIdChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCRestorationToolTip Instance && Instance.RestorationElementId != null)
            {
                Instance.RestorationInformations.View.Refresh();
            }
        }
        #endregion

        #region Constructor
        public SiCRestorationToolTip()
        {
            // Datasource setup
            RestorationInformations = new CollectionViewSource();
            // Because Source is the shared singleton collection, entries added by any tooltip
            // appear in every view whose filter admits them.
            RestorationInformations.Source = RestorationToolTipModel.Instance.RestorationInformations;

            // Sorting and grouping use property names as strings, so renaming SortPriority or
            // RestorationElementId in the information classes must be mirrored here.
            RestorationInformations.SortDescriptions.Add(new SortDescription("SortPriority", ListSortDirection.Ascending));
            RestorationInformations.GroupDescriptions.Add(new PropertyGroupDescription("RestorationElementId"));

            // The filter is set on the View, which the CollectionViewSource creates once Source is
            // assigned.
            RestorationInformations.View.Filter = new Predicate<object>(filterRestoration);
            // Live filtering re-evaluates an entry when its RestorationElementId changes, without
            // a full refresh; it is only enabled if the view supports ICollectionViewLiveShaping.
            if (RestorationInformations.View is ICollectionViewLiveShaping Tmp)
            {
                Tmp.LiveFilteringProperties.Add("RestorationElementId");
                Tmp.IsLiveFiltering = true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true for entries to show: in single mode by ID equality, in bridge mode by the
        /// first bridge item that matches by ID or tooth range.
        /// </summary>
        private bool filterRestoration(object o)
        {
            if (o is SiCRestorationInformationBase Tmp)
            {
                // In single mode a matching entry first triggers a material sync, which may
                // reassign Source when blank or material data have changed.
                if (Tmp.RestorationElementId == RestorationElementId && string.IsNullOrEmpty(BridgeName))
                {
                    // Aktualisierung des Materials beim Öffnen des Tooltips ist nur notwendig, wenn der Tooltip selbstständig angezeigt wird (nicht in der Instanz abgelegt ist) und nicht Brücke oder Vorsatzgerüst ist, da diese zur Sicherung der Performance von einer zentralen Stelle aktualisiert werden
                    RestorationInformationsUpdate();
                    return true;
                }
                else if (!string.IsNullOrEmpty(BridgeName) && BridgeItems != null && BridgeItems.Count > 0)
                {
                    // Items are checked in order and the first match admits the entry; items that
                    // are not view models are skipped.
                    foreach (object Item in BridgeItems)
                    {
                        SiCRestorationElementSelectorInfoComparableViewModel ViewModel = Item as SiCRestorationElementSelectorInfoComparableViewModel;
                        if (ViewModel == null)
                        {
                            continue;
                        }
                        // SPLINT_REL items are excluded from the ID match but can still admit
                        // entries through the tooth range checks below.
                        if (ViewModel != null && ViewModel.Type != EInterfaceRestorationType.SPLINT_REL)
                        {
                            // Matching either the element's own ID or its BridgeID lets both
                            // per-element entries and the summary entry keyed by BridgeID pass.
                            if ((ViewModel.RestorationElementID == Tmp.RestorationElementId) || (ViewModel.BridgeID == Tmp.RestorationElementId))
                            {
                                // Bestandsinformation
                                return true;
                            }
                        }
                        // Ranges are inclusive on both ends: a multilayer entry 13..15 admits an
                        // item on tooth 13, 14 or 15.
                        if ((Tmp is SiCMultiLayerRestorationInformation LayeringInfo) && (LayeringInfo.StartTooth <= ViewModel.ToothNumber) && (LayeringInfo.StopTooth >= ViewModel.ToothNumber))
                        {
                            // Schichtungsinformation
                            return true;
                        }
                        if ((Tmp is SiCGuideRestorationInformation GuideInfo) && (GuideInfo.StartTooth <= ViewModel.ToothNumber) && (GuideInfo.StopTooth >= ViewModel.ToothNumber))
                        {
                            // Chirurgischer Leitbehelfinformation
                            return true;
                        }
                        if ((Tmp is SiCBridgeRestorationInformation BridgeInfo) && (BridgeInfo.StartTooth <= ViewModel.ToothNumber) && (BridgeInfo.StopTooth >= ViewModel.ToothNumber))
                        {
                            // Brückeninformation
                            return true;
                        }
                    }
                }
            }
            // Entries that are not SiCRestorationInformationBase, or that match nothing, are
            // hidden.
            return false;
        }
        /// <summary>
        /// Reassigning Source after a change makes the view rebuild and show the updated material
        /// values.
        /// </summary>
        private void RestorationInformationsUpdate()
        {
            if (IsRestorationInformationsChange())
            {
                RestorationInformations.Source = RestorationToolTipModel.Instance.RestorationInformations;
            }
        }
        // liefert TRUE, wenn Änderungen bezüglich seines angezeigten Materials vorgenommen wurden
        private bool IsRestorationInformationsChange()
        {
            // Only when the DataContext is an element button whose own DataContext is a view model
            // are the blank and material entries for this ID looked up; both must exist, otherwise
            // nothing is copied and false is returned.
            bool IsChanged = false;
            if (this.DataContext is SiCRestorationSelectorElementButton RestoSelElement)
            {
                if (RestoSelElement.DataContext is SiCRestorationElementSelectorInfoComparableViewModel Element)
                {
                    // The type test inside the predicate ensures the cast receives either a
                    // matching entry or null.
                    SiCBlankInformation BlankInformation = (SiCBlankInformation)RestorationToolTipModel.Instance.RestorationInformations
                        .FirstOrDefault(r => ((r.RestorationElementId == RestorationElementId) && (r is SiCBlankInformation)));
                    SiCMaterialRestorationInformation MaterialInformation = (SiCMaterialRestorationInformation)RestorationToolTipModel.Instance.RestorationInformations
                        .FirstOrDefault(r => ((r.RestorationElementId == RestorationElementId) && (r is SiCMaterialRestorationInformation)));
                    if (MaterialInformation != null && BlankInformation != null)
                    {
                        // Each of the four fields is copied from the view model only if it
                        // differs, and any single difference makes the result true.
                        if (BlankInformation.BlankID != Element.BlankID)
                        {
                            BlankInformation.BlankID = Element.BlankID;
                            IsChanged = true;
                        }
                        if (MaterialInformation.MaterialName != Element.MaterialName)
                        {
                            MaterialInformation.MaterialName = Element.MaterialName;
                            IsChanged = true;
                        }
                        if (MaterialInformation.MaterialCompany != Element.MaterialCompany)
                        {
                            MaterialInformation.MaterialCompany = Element.MaterialCompany;
                            IsChanged = true;
                        }
                        if (MaterialInformation.MaterialType != Element.MaterialType)
                        {
                            MaterialInformation.MaterialType = Element.MaterialType;
                            IsChanged = true;
                        }
                    }
                }
            }
            return IsChanged;
        }
        #endregion Methods
    }
}
