using VelleVan.Automation;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.Automation;
using FenraNo.SelectionList;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;


namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// Defines the behavior of a view-model that is able to provide the basic information
    /// of a selection list item, e.g. to be displayed within a GUI control.
    /// </summary>
    public partial interface SiIListItemInfoAdapterViewModel : SiIAutomationIdProvider, SiIMonolithicList, INotifyPropertyChanged, IComparable, IComparable<SiIListItemInfoAdapterViewModel>
    {
        /// <summary>
        /// Returns list item info object containing default values.
        /// </summary>
        SiSListItemInfoBase ItemInfo { get; }

        /// <summary>
        /// Returns a enum value, which describes target, containing the selection.
        /// </summary>
        /// <value>
        /// The enum value describing the selection target.
        /// </value>
        SiESelectionTarget SelectionTarget { get; }

        /// <summary>
        /// Returns the enum value, which describes type of an entity, containing the selection within "SelectionTarget".
        /// </summary>
        /// <value>
        /// The description of the target type of the selection.
        /// </value>
        SiESelectionTargetKind SelectionTargetKind { get; }

        /// <summary>
        /// Returns a value allowing to uniquely identify the option this VM represents.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        object Identifier { get; }

        /// <summary>
        /// Returns the text to be displayed as short
        /// description of the option this VM represents.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; }

        /// <summary>
        /// Returns the icon overlay (image source) to be displayed
        /// representing the option this VM represents.
        /// </summary>
        /// <value>
        /// The icon overlay.
        /// </value>
        object IconOverlay { get; }

        /// <summary>
        /// Returns the text to be displayed as tool-tip
        /// for the option this VM represents.
        /// </summary>
        /// <value>
        /// The tool tip.
        /// </value>
        object ToolTip { get; }

        /// <summary>
        /// Returns whether a tool-tip is provided.
        /// </summary>
        /// <value>
        /// <c>true</c> if tool-tip is available; otherwise, <c>false</c>.
        /// </value>
        bool IsToolTipAvailable { get; }

        /// <summary>
        /// Returns whether the list item is visible or not.
        /// </summary>
        /// <value>
        /// If <c>true</c> the item is visible; otherwise the item is invisible.
        /// </value>
        bool IsVisible { get; }

        /// <summary>
        /// Returns whether the list item is enabled or not.
        /// </summary>
        /// <value>
        /// If <c>true</c> the item is enabled; otherwise the item is disabled.
        /// </value>
        bool IsEnabled { get; }

        /// <summary>
        /// Returns the identifier of the list item's list inwhich the item is covered.
        /// </summary>
        /// <value>
        /// The group id.
        /// </value>
        string GroupId { get; }

        /// <summary>
        /// Returns the range information of the item this VM represents.
        /// </summary>
        /// <value>
        /// The range info, null if not an item within a list with a range.
        /// </value>
        SiSRangeInfo RangeInfo { get; }

        /// <summary>
        /// Returns the orientation of the option this VM represents.
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        TextAlignment TextOrientation { get; }

        /// <summary>
        /// Returns the orientation of the group list which the target option belongs to.
        /// </summary>
        /// <value>
        /// The group's orientation.
        /// </value>
        Orientation GroupOrientation { get; }

        /// <summary>
        /// Returns whether the options of the group the target option belongs
        /// shall be collapsed to the current selection or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if group shall be collapsed to the current selection; otherwise, <c>false</c>.
        /// </value>
        bool GroupCollapsedToSelection { get; }

        /// <summary>
        /// Returns whether the group the target option belongs to may be
        /// collapsed to the target's option, when it is selected or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if group may be collapsed to the target's option; otherwise, <c>false</c>.
        /// </value>
        bool CanGroupCollapseToSelection { get; }

        /// <summary>
        /// Value that identifies the item when it is reached by a shortcut rather than by a click.
        /// It is typed as object, so implementations compare it by equality. It is kept apart from
        /// Identifier, which names the option itself.
        /// </summary>
        object ShortcutIdentifier { get; }

        /// <summary>
        /// Whether the item stays shown when the list is in its compact view. This works in
        /// addition to IsVisible, which hides the item in every view.
        /// </summary>
        bool IsVisibleInCompactView { get; }

        /// <summary>
        /// Whether the item is drawn indented under the items before it in its group.
        /// </summary>
        bool IsIndented { get; }

        /// <summary>
        /// Whether the separator normally drawn next to this item is left out.
        /// </summary>
        bool IsSeparatorHidden { get; }

        /// <summary>
        /// Whether the option is mandatory within its selection list.
        /// </summary>
        bool IsMandatory { get; }

        /// <summary> Gets a value indicating whether this is <c>true</c> for the fixed header item in a selection list. </summary>
        bool IsHeaderGroup { get; }

        /// <summary> Gets a value indicating whether this is <c>true</c> for the fixed bottom item in a selection list. </summary>
        bool IsBottomGroup { get; }

        /// <summary> Gets a value indicating whether this is <c>true</c> for the fixed footer group item. </summary>
        bool IsFooterGroup { get; }

        /// <summary>
        /// Raised when IsChecked changes. Listeners that track only the check state can use it
        /// without filtering PropertyChanged by name.
        /// </summary>
        event EventHandler IsCheckedChanged;

        /// <summary>
        /// Releases what the adapter holds, such as event subscriptions, before it is dropped. Call
        /// it when the item leaves its list so that a dead adapter is no longer kept alive through
        /// its handlers.
        /// </summary>
        void Cleanup();

        /// <summary>
        /// If possible: Returns the resp. currently active side panel item view model which the handled option list item may lead to if it is clicked. 
        /// This is the handled option list item can represent a selection list opener item or a ProcedureSelector's workflow step item.
        /// </summary>
        /// <returns> null, if nothing is available  </returns>
        SiCSidePanelItemViewModel GetSidePanelItemVM();

        /// <summary>
        /// Allows the fill response data to state changes (e.g. selection, range).
        /// </summary>
        /// <param name="responseData">The response data.</param>
        /// <param name="newSelectionStatus">The new selection status.</param>
        /// <param name="newRangeInfo">The new range information.</param>
        void FillResponseData(SiSMessageWFASelectionListData responseData, Nullable<bool> newSelectionStatus = null, SiSRangeInfo newRangeInfo = null);

        /// <summary>
        /// Updates the adapter view model with new item info data.
        /// </summary>
        /// <param name="itemInfo">The new item info data.</param>
        void Update(SiSListItemInfoBase itemInfo);

        /// <summary>
        /// Compares the specified information against the VM's info.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns>If <c>true</c> the info matches the VM's info; otherwise, <c>false</c>.</returns>
        bool DoesInfoMatch(SiSListItemInfoBase info);

        /// <summary>
        /// Handles the selection within side panel changed.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems);

        /// <summary>
        /// Ends the probe started by RunPerfProbe.
        /// </summary>
        void StopPerfProbe();

    }
}
