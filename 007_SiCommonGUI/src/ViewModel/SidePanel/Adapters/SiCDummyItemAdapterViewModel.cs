/*
 * Provides a placeholder side-panel entry around an empty SiSListItemInfoBase. Its identity,
 * description resource, icon resource and sort index come from constructor arguments, not from
 * item data. It is always visible, enabled and unchecked, is displayed through a dummy item view
 * model, and adds nothing to a selection response.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public class SiCDummyItemAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSListItemInfoBase>
  {
    private object _identifier;
    private string _descriptionResourceId;
    private string _iconResourceId;
    private ulong _sortIndex;

    public override string Description
    {
      get
      {
        // Description and icon resolve their resources on each read. A null or empty resource ID
        // gives an empty string or no icon.
        if (!String.IsNullOrEmpty(_descriptionResourceId))
        {
          return SiCSidePanelHelper.GetApplicationStringResource(_descriptionResourceId);
        }
        return String.Empty;
      }
    }

    public override System.Windows.Media.ImageSource Icon
    {
      get
      {
        if (!String.IsNullOrEmpty(_iconResourceId))
        {
          return SiCSidePanelHelper.GetApplicationImageResource(_iconResourceId);
        }
        return null;
      }
    }

    public override bool? IsChecked
    {
      get { return false; }
    }

    public override string AutomationId
    {
      // Without an identifier, the automation ID falls back to "Dummy".
      get { return (Identifier != null) ? Identifier.ToString() : "Dummy"; }
    }

    public override bool IsVisible
    {
      get { return true; }
    }

    public override bool IsEnabled
    {
      get { return true; }
    }

    public override ulong SortIndex
    {
      get { return _sortIndex; }
    }

    /// <summary>
    /// The sort index defaults to 0 when it is not given.
    /// </summary>
    public SiCDummyItemAdapterViewModel(object identifier, string descriptionResourceId, string iconResourceId, ulong sortIndex = 0) 
      : base(new SiSListItemInfoBase())
    {
      _identifier = identifier;
      _descriptionResourceId = descriptionResourceId;
      _iconResourceId = iconResourceId;
      _sortIndex = sortIndex;
    }

    protected override object GetIdentifier(SiSListItemInfoBase info)
    {
      // Only the wrapped placeholder record maps to the constructor identifier. Any other record
      // gets a fresh Guid, so it cannot equal another entry's identifier.
      if (Equals(info, ItemInfo))
        return _identifier;

      return System.Guid.NewGuid();
    }

    /// <summary>
    /// Creates a new SiCSidePanelItemViewModel
    /// </summary>
    /// <returns>the new SiCSidePanelItemViewModel</returns>
    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      return new SiCDummyItemViewModel(this);
    }

    /// <summary>
    /// Fills the given response-data with values according to the
    /// adapter's selection.
    /// </summary>
    /// <param name="responseData">The data that needs to be filled</param>
    /// <param name="newSelectionStatus">value from the Checkbox</param>
    /// <param name="newRangeInfo">range info, not used in this VM</param>
    public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
    {
    }
  }
}
