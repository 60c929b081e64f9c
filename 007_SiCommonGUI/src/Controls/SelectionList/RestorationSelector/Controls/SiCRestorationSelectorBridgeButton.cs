/*
 * Drives a bridge or group button in the restoration selector, keeping its ElementStatus,
 * GroupDataContext and GroupedState in step with the restoration elements model held by the
 * controller singleton. A new RestorationElementId makes the button look up that bridge's items,
 * remember the container element's view model and recompute the status. While loaded, the button
 * also recomputes the status on every ModelUpdated event. Setting SelectorElementsBridgeID
 * switches the bottom transformation type on the shared transformation manager. Requested
 * GroupedState values other than Grouped are replaced by the state derived from the controller's
 * bridge container view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
    internal class SiCRestorationSelectorBridgeButton : SiCRestorationSelectorElementButton
    {
        /// <summary>
        /// Defaults to SiED_Enabled; UpdateBridgeContainerElementStatus rewrites it whenever the
        /// element ID or the model changes.
        /// </summary>
        public static readonly DependencyProperty ElementStatusProperty = DependencyProperty.Register("ElementStatus", typeof(SiEDockBarElementStatus), typeof(SiCRestorationSelectorBridgeButton), new FrameworkPropertyMetadata(SiEDockBarElementStatus.SiED_Enabled));
        /// <summary>
        /// Stays null until RestorationElementIdPropertyChanged finds a container element for the
        /// current ID, and goes back to null when a later ID has none.
        /// </summary>
        public static readonly DependencyProperty GroupDataContextProperty = DependencyProperty.Register("GroupDataContext", typeof(SiCRestorationElementSelectorInfoComparableViewModel), typeof(SiCRestorationSelectorBridgeButton), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// The callback fires only on an actual change, so re-assigning the same ID does not touch
        /// the transformation manager again.
        /// </summary>
        public static readonly DependencyProperty SelectorElementsBridgeIDProperty = DependencyProperty.Register("SelectorElementsBridgeID", typeof(String), typeof(SiCRestorationSelectorBridgeButton), new FrameworkPropertyMetadata(string.Empty, SelectorElementsBridgeIDPropertyChanged));

        /// <summary>
        /// The element status shows if there is an element editable or failed to create.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ElementStatus")]
        public SiEDockBarElementStatus ElementStatus
        {
            get { return (SiEDockBarElementStatus)GetValue(ElementStatusProperty); }
            set { SetValue(ElementStatusProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("GroupDataContext")]
        public SiCRestorationElementSelectorInfoComparableViewModel GroupDataContext
        {
            get
            {
                return (SiCRestorationElementSelectorInfoComparableViewModel)GetValue(GroupDataContextProperty);
            }
            set { SetValue(GroupDataContextProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Die BridgeID der Elemente im ElementSelector")]
        public String SelectorElementsBridgeID
        {
            get { return (String)GetValue(SelectorElementsBridgeIDProperty); }
            set { SetValue(SelectorElementsBridgeIDProperty, value); }
        }

        /// <summary>
        /// Ignores d and writes a process-wide singleton, so the button whose ID changed most
        /// recently decides the mode. The prefix test is case-sensitive: "Abutment_3" or
        /// "SingleGroup2" selects eBTT_Abutment, while "abutment_3", an empty string or null
        /// selects eBTT_Default.
        /// </summary>
        private static void SelectorElementsBridgeIDPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string bridgeID = e.NewValue as string;
            if (bridgeID != null && (bridgeID.StartsWith("Abutment") || bridgeID.StartsWith("SingleGroup")))
            {
                SiCUITransformationManager.Instance.BottomTransformationType = SiCUITransformationManager.SiEBottomTransformationType.eBTT_Abutment;
            }
            else
            {
                SiCUITransformationManager.Instance.BottomTransformationType = SiCUITransformationManager.SiEBottomTransformationType.eBTT_Default;
            }
        }

        static SiCRestorationSelectorBridgeButton()
        {
            // Adds this type's change callback to the inherited RestorationElementId property; WPF
            // merges property-changed callbacks on metadata override, so the base type's handling
            // still runs.
            SiCRestorationSelectorElementButton.RestorationElementIdProperty.OverrideMetadata(typeof(SiCRestorationSelectorBridgeButton), new FrameworkPropertyMetadata(RestorationElementIdPropertyChanged));

            // Makes WPF look up a default style keyed on this type rather than on the base
            // button's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRestorationSelectorBridgeButton), new FrameworkPropertyMetadata(typeof(SiCRestorationSelectorBridgeButton)));
        }

        public SiCRestorationSelectorBridgeButton()
        {
            // Subscribing on Loaded and unsubscribing on Unloaded keeps the singleton model's
            // ModelUpdated event from holding a reference to buttons that are no longer shown.
            Loaded += LoadedHandler;
            Unloaded += UnloadedHandler;
        }

        private void LoadedHandler(object sender, RoutedEventArgs e)
        {
            // Refreshes first, because the model may have changed while the button was unloaded
            // and not subscribed.
            UpdateBridgeContainerElementStatus();
            SiCRestorationSelectorController.Instance.RestorationElementsModel.ModelUpdated += RestorationElementSelectorModelUpdated;
        }

        private void UnloadedHandler(object sender, RoutedEventArgs e)
        {
            SiCRestorationSelectorController.Instance.RestorationElementsModel.ModelUpdated -= RestorationElementSelectorModelUpdated;
        }

        /// <summary>
        /// Only acts for this button type and a string ID; a null or non-string new value leaves
        /// GroupDataContext and ElementStatus as they were. Picks the first bridge item whose
        /// BridgeID equals the ID, ignoring case, and that the helper classifies as a container
        /// element. For example, ID "Bridge1" matches an item with BridgeID "BRIDGE1".
        /// </summary>
        public static void RestorationElementIdPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = d as SiCRestorationSelectorBridgeButton;
            if (button != null)
            {
                var restorationElementID = e.NewValue as string;
                if (restorationElementID != null)
                {
                    SiCRestorationElementSelectorInfoComparableViewModel groupViewModel = null;
                    List<FenraNo.SelectionList.SiISelectionListItem> bridgeItems = SiCRestorationSelectorController.Instance.RestorationElementsModel.GetBridgeItems(restorationElementID);
                    // When the model returns no list, groupViewModel stays null and
                    // GroupDataContext is cleared.
                    if (bridgeItems != null)
                    {
                        foreach (var info in bridgeItems.OfType<SiCRestorationElementSelectorInfoComparableViewModel>())
                        {
                            if ((info != null) && (String.Compare(restorationElementID, info.BridgeID, true) == 0))
                            {
                                if (SiCRestorationElementHelper.IsContainerElement(info.ToothNumber, info.Type))
                                {
                                    // container element found
                                    groupViewModel = info;
                                    break;
                                }
                            }
                        }
                    }

                    // remember group buttons viewModel
                    button.GroupDataContext = groupViewModel;

                    // update from current model
                    button.UpdateBridgeContainerElementStatus();
                }
            }
        }

        private void RestorationElementSelectorModelUpdated(object sender, EventArgs e)
        {
            UpdateBridgeContainerElementStatus();
        }

        /// <summary>
        /// Handles changes to the <see cref="GroupedState"/> property.
        /// </summary>
        protected override void OnGroupedStatePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!e.NewValue.Equals(GroupedStates.Grouped))
            {
                GroupedStates groupedState = GetBridgeGroupedState();
                if (!groupedState.Equals(e.NewValue))
                {
                    SetCurrentValue(GroupedStateProperty, groupedState);
                    return;
                }
            }

            base.OnGroupedStatePropertyChanged(e);
        }

        /// <summary>
        /// Starts from the current GroupedState, so it is returned unchanged when no Abutment or
        /// Full item in the view matches this button's ID. The loop does not stop at a match, so
        /// the last matching item decides. Mapping: EGM_NoGroup gives None, EGM_SingleGroup gives
        /// UnGrouped and EGM_Bridge gives Grouped; other modes leave the state as it is.
        /// </summary>
        internal GroupedStates GetBridgeGroupedState()
        {
            GroupedStates groupedState = GroupedState;

            foreach (var item in SiCRestorationSelectorController.Instance.BridgeContainerView.OfType<SiCRestorationElementSelectorInfoComparableViewModel>())
            {
                string restorationElementID = item.RestorationElementID;
                EInterfaceRestorationType type = item.Type;
                SiEGroupMode groupMode = item.GroupMode;

                // Only dealing with the regular restoration types of abutments and restorations sitting on them.
                if (type.Equals(EInterfaceRestorationType.Abutment) || type.Equals(EInterfaceRestorationType.Full))
                {
                    // Exact, case-sensitive comparison, unlike the case-insensitive match in
                    // RestorationElementIdPropertyChanged.
                    if (restorationElementID.Equals(RestorationElementId))
                    {
                        switch (groupMode)
                        {
                            case SiEGroupMode.EGM_NoGroup:
                                {
                                    groupedState = GroupedStates.None;
                                    break;
                                }
                            case SiEGroupMode.EGM_SingleGroup:
                                {
                                    groupedState = GroupedStates.UnGrouped;
                                    break;
                                }
                            case SiEGroupMode.EGM_Bridge:
                                {
                                    groupedState = GroupedStates.Grouped;
                                    break;
                                }
                        }
                    }
                }
            }

            return groupedState;
        }

        /// <summary>
        /// Reports Failed as soon as one bridge item other than an Abutment or Full element has
        /// failed; otherwise it reports Enabled, including when the model returns no list.
        /// SetCurrentValue changes the value without removing any binding or style setter on
        /// ElementStatus.
        /// </summary>
        private void UpdateBridgeContainerElementStatus()
        {
            SiEDockBarElementStatus status = SiEDockBarElementStatus.SiED_Enabled;

            List<FenraNo.SelectionList.SiISelectionListItem> items = SiCRestorationSelectorController.Instance.RestorationElementsModel.GetBridgeItems(RestorationElementId);

            if(items != null)
            {
                foreach(var info in items.OfType<SiCRestorationElementSelectorInfoViewModel>())
                {
                    if (info.Type != EInterfaceRestorationType.Abutment && info.Type != EInterfaceRestorationType.Full)
                    {
                        if (info.ElementStatus == SiEDockBarElementStatus.SiED_Failed)
                        {
                            status = SiEDockBarElementStatus.SiED_Failed;
                            break;
                        }
                    }
                }
            }

            SetCurrentValue(ElementStatusProperty, status);
        }
    }
}
