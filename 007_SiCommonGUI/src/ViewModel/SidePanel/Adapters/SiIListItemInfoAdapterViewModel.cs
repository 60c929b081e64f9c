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
public partial interface SiIListItemInfoAdapterViewModel : SiIAutomationIdProvider, SiIMonolithicList, INotifyPropertyChanged, IComparable, IComparable<SiIListItemInfoAdapterViewModel> {

    /// <summary>
    /// The only settable member here, so the selection list key can be reassigned after the item is
    /// built.
    /// </summary>
    public SiCSelectionListKey SelectionListKey { get; set; }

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
    /// <summary>
    /// Nullable, so a third, undetermined check state exists beside checked and unchecked.
    /// </summary>
    public bool? IsChecked { get; }

    /// <summary>
    /// Unsigned, so a sort position can never be negative.
    /// </summary>
    public UInt64 SortIndex { get; }
    public string HorizontalGroupID { get; }
    public bool IsSeparatedFromTopGroup { get; }        // Only side panel
    public bool IsSeparatedFromBottomGroup { get; }     // Only side panel

    /// <summary>
    /// Forms a start and stop pair with StopPerfProbe.
    /// </summary>
    public void RunPerfProbe();
}
