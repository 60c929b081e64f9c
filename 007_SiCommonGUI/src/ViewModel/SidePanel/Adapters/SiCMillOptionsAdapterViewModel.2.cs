/*
 * Wraps a mill options record, keyed by the option name as a string, as a side-panel entry. The
 * entry is a checkbox or a radio button, depending on the record's item type. For the top-side and
 * both-sides options the description adds a second line with the top and bottom bur names; the
 * other options show only the option text. A tooltip exists only for the None option while it is
 * disabled. Update replaces the wrapped record with the incoming one, and FillResponseData reports
 * the option and the selection status.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.CustomControls;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  internal class SiCMillOptionsAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMillOptionsInfo>
  {
    public override SiESelectionTargetKind SelectionTargetKind
    {
      get { return SiESelectionTargetKind.MillOptions; }
    }

    public override string Description
    {
      get
      {
        switch (ItemInfo.eMillOptions)
        {
          //The Burs that should be mounted are provided on the first side panel.
          case EMillOptions.BothSides:
          case EMillOptions.TopSide:
            // For example, burs B1 and B2 give the option text, a new line, then "B1, B2".
            return SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}", ItemInfo.eMillOptions) + Environment.NewLine + ItemInfo.sTopBur + ", "+ItemInfo.sBottomBur;
          case EMillOptions.BottomSide:
          case EMillOptions.None:
            return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillOptions);
          // Unlisted options are logged at debug level and use the same plain lookup as BottomSide
          // and None.
          default:
            NLog.LogManager.GetCurrentClassLogger().Debug("Unhandled mill option");
            return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillOptions);
        }
      }
    }

    public override System.Windows.Media.ImageSource Icon
    {
      get { return SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", ItemInfo.eMillOptions); }
    }

    public override string ToolTip
    {
      get
      {
        //only display a tooltip if the wanted mill unit is not visible or disabled
        string defaultText = "[...]";

        // None is the only option with a disabled text; every other case returns an empty string.
        if (!IsEnabled)
        {
          switch (ItemInfo.eMillOptions)
          {
            case EMillOptions.None:
              return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}_Disabled", ItemInfo.eMillOptions, defaultText);
          }
        }

        return string.Empty;
      }
    }

    public override bool IsToolTipAvailable
    {
      get
      {
        // This mirrors the ToolTip condition, so a tooltip is offered only when it has text.
        if (!IsEnabled && ItemInfo.eMillOptions == EMillOptions.None)
        {
          return true;
        }

        return false;
      }
    }

    public override bool IsVisibleInCompactView
    {
      // A null flag means the option is hidden in compact view.
      get { return ItemInfo.m_isCompactViewItem ?? false; }
    }

    public SiCMillOptionsAdapterViewModel(SiSMillOptionsInfo itemInfo)
      : base(itemInfo)
    {
    }

    protected override object GetIdentifier(SiSMillOptionsInfo info)
    {
      // The enum name is used as a string identity.
      return info.eMillOptions.ToString();
    }

    /// <summary>
    /// Creates a new SiCSidePanelItemViewModel
    /// </summary>
    /// <returns>the new SiCSidePanelItemViewModel</returns>
    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      // CheckBoxItem gives a checkbox; every other item type gives a radio button.
      if (ItemInfo.eMillOptionsItemType == SiEMillOptionsItemType.CheckBoxItem)
      {
        return new SiCCheckBoxViewModel(this);
      }
      else
      {
        return new SiCRadioButtonViewModel(this);
      }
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
      responseData.m_eMillOptions = ItemInfo.eMillOptions;
      // The selection status goes on the response itself and may be null.
      responseData.isSelected = newSelectionStatus;
    }

    public override void Update(SiSMillOptionsInfo updateInfo)
    {
      base.Update(updateInfo);

      // ItemInfo now refers to the incoming record, so all of its fields, unset ones included, are
      // taken as they arrive instead of being merged.
      ItemInfo = updateInfo;

      if (updateInfo.m_isCompactViewItem != null)
      {
        SetField(ref ItemInfo.m_isCompactViewItem, updateInfo.m_isCompactViewItem, "IsVisibleInCompactView");
      }
    }
  }
}
