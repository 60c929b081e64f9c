using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Content;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.Automation;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters;


/// <summary>
/// Combines automation ids, the monolithic list contract, change notification and ordering. Both
/// the generic and the non-generic CompareTo belong to the contract, so they should order items the
/// same way.
/// </summary>
public interface SiIListItemInfoAdapterViewModel : SiIAutomationIdProvider, SiIMonolithicList, INotifyPropertyChanged, IComparable, IComparable<SiIListItemInfoAdapterViewModel> {
    public SiSListItemInfoBase ItemInfo { get; }

    /// <summary>
    /// The only settable member here, so the selection list key can be reassigned after the item is
    /// built.
    /// </summary>
    public SiCSelectionListKey SelectionListKey { get; set; }

    public SiESelectionTarget SelectionTarget { get; }
    public SiESelectionTargetKind SelectionTargetKind { get; }

    public object Identifier { get; }
    public string Description { get; }

    /// <summary>
    /// General header (side panel header / selection lists column / USI summary name)
    /// </summary>
    public string Header { get; }

    /// <summary>
    /// The special side panel group (Translation via localization).
    /// </summary>
    public SiESidePanelItemGroup SidePanelItemGroup { get; }
    public bool HasSidePanelItemGroup { get; }

    /// <summary>
    /// Icon of any kind (small image in side panel / entry in selection lists / summary entry like a scan icon)
    /// </summary>
    public ImageSource Icon { get; }

    public object IconOverlay { get; }
    public object ToolTip { get; }
    public bool IsToolTipAvailable { get; }
    /// <summary>
    /// Nullable, so a third, undetermined check state exists beside checked and unchecked.
    /// </summary>
    public bool? IsChecked { get; }

    public bool IsVisible { get; }
    public bool IsEnabled { get; }

    /// <summary>
    /// Unsigned, so a sort position can never be negative.
    /// </summary>
    public UInt64 SortIndex { get; }

    public string GroupId { get; }
    public string HorizontalGroupID { get; }

    public SiSRangeInfo RangeInfo { get; }

    public TextAlignment TextOrientation { get; }

    // Horizontal contents will be displayed vertically, and vertical contents should be also horizontal
    public Orientation GroupOrientation {
        get;
    }

    public bool GroupCollapsedToSelection { get; }
    public bool CanGroupCollapseToSelection { get; }

    public object ShortcutIdentifier { get; }

    public bool IsVisibleInCompactView { get; }

    public bool IsIndented { get; }                     // Only side panel
    public bool IsSeparatorHidden { get; }              // Only side panel
    public bool IsSeparatedFromTopGroup { get; }        // Only side panel
    public bool IsSeparatedFromBottomGroup { get; }     // Only side panel
    public bool IsMandatory { get; }                    // Only side panel

    public bool IsHeaderGroup { get; }                  // Only side panel
    public bool IsBottomGroup { get; }                  // Only side panel
    public bool IsFooterGroup { get; }                  // Only side panel

    public event EventHandler IsCheckedChanged;

    public void Cleanup();

    public SiCSidePanelItemViewModel GetSidePanelItemVM();

    /// <summary>
    /// The new selection status is nullable, so a response may carry the undetermined state too.
    /// </summary>
    public void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo);

    // Called for mere changes to the info and to refresh the icons according to regular changes to the information
    public void Update(SiSListItemInfoBase itemInfo);

    public bool DoesInfoMatch(SiSListItemInfoBase info);

    public void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems);

    /// <summary>
    /// Forms a start and stop pair with StopPerfProbe.
    /// </summary>
    public void RunPerfProbe();
    public void StopPerfProbe();
}
