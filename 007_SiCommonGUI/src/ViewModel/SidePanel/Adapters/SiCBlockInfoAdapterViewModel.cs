/*
 * Wraps one block info record as a side-panel list entry. Its getters derive the icon, status
 * overlay, tooltip and compact-view visibility from the wrapped ItemInfo. Update merges a partial
 * update record into ItemInfo field by field and raises change notifications for the properties
 * that read each field. Fields holding an unset marker (a Notset status, an ignore-template image
 * ID or a null flag) leave the current value as it is. The entry is displayed through a
 * radio-button item, and FillResponseData puts the block record with the new selection status into
 * the response.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.CustomControls;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public class SiCBlockInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSBlockInfo>
  {
    public override SiESelectionTargetKind SelectionTargetKind
    {
      get { return SiESelectionTargetKind.Block; }
    }

    public override System.Windows.Media.ImageSource Icon
    {
      get
      {
        // A null image-visibility flag counts as visible, so only an explicit false hides the icon
        // and makes the getter return null.
        if (ItemInfo.m_tsIsBlockImageVisible ?? true)
          return SiCSidePanelHelper.GetApplicationImageResource(ItemInfo.sImageID, null, "IDI_Block32", true);

        return null;
      }
    }

    public override object IconOverlay
    {
      get
      {
        switch (ItemInfo.eStatusIcon)
        {
          case SiEBlockStatusIcon.BlockTooSmall:
            return SiEAddOn.Letter;
          case SiEBlockStatusIcon.Nothing:
            return SiEAddOn.Nothing;
          // Any status without its own case, Notset included, is logged at debug level and gets no
          // overlay.
          default:
            NLog.LogManager.GetCurrentClassLogger().Debug("unhandled case " + ItemInfo.eStatusIcon.ToString());
            return SiEAddOn.Nothing;
        }
      }
    }

    public override bool GroupCollapsedToSelection
    {
      get { return true; }
    }

    public override object ToolTip
    {
      get
      {
        // BlockTooSmall is the only status with its own tooltip text; every other status uses the
        // base tooltip.
        switch (ItemInfo.eStatusIcon)
        {
          case SiEBlockStatusIcon.BlockTooSmall:
            return SiCSidePanelHelper.GetApplicationStringResource("IDS_eBA_TooSmall");

          default:
            return base.ToolTip;
        }
      }
    }

    public override bool IsToolTipAvailable
    {
      get
      {
        // This must stay in step with ToolTip so that the BlockTooSmall text is actually offered.
        switch (ItemInfo.eStatusIcon)
        {
          case SiEBlockStatusIcon.BlockTooSmall:
            return true;

          default:
            return base.IsToolTipAvailable;
        }
      }
    }

    /// <summary>
    /// The blockInfo ViewModel can have different view properties for the compact view.
    /// Compact view only show the favorites.
    /// </summary>
    public override bool IsVisibleInCompactView
    {
      // A null flag means the block is hidden in compact view.
      get { return ItemInfo.m_isCompactViewItem ?? false; }
    }

    /// <summary>
    /// The description joins material and block name, e.g. material "M" and name "A1" give "M -
    /// A1".
    /// </summary>
    public SiCBlockInfoAdapterViewModel(SiSBlockInfo itemInfo) 
      : base(itemInfo, (item => { return item.sBlockMaterialName + " - " + item.sName; }), null)
    {
    }

    public override void Update(SiSBlockInfo updateInfo)
    {
      base.Update(updateInfo);

      // Notset means the update carries no status. IconOverlay, ToolTip and IsToolTipAvailable all
      // read eStatusIcon, so all three are notified.
      if(updateInfo.eStatusIcon != SiEBlockStatusIcon.Notset)
      {
        ItemInfo.eStatusIcon = updateInfo.eStatusIcon;
        OnPropertyChanged("IconOverlay");
        OnPropertyChanged("ToolTip");
        OnPropertyChanged("IsToolTipAvailable");
      }

      // An image ID matching the ignore template leaves the current image in place.
      if (!SiSStringTemplates.IsIgnore(updateInfo.sImageID))
      {
        ItemInfo.sImageID = updateInfo.sImageID;
        OnPropertyChanged("Icon");
      }

      // A null flag means the update does not change compact-view membership.
      if (updateInfo.m_isCompactViewItem != null)
      {
        SetField(ref ItemInfo.m_isCompactViewItem, updateInfo.m_isCompactViewItem, "IsVisibleInCompactView");
      }

      // update the block image setting
      if (updateInfo.m_tsIsBlockImageVisible != null)
      {
        // The Icon getter reads this flag, so Icon is notified even when the image ID is
        // unchanged.
        ItemInfo.m_tsIsBlockImageVisible = updateInfo.m_tsIsBlockImageVisible;
        OnPropertyChanged("Icon");
      }
   
      // nAttrs is copied on every update, whether or not it is set, and raises no notification.
      ItemInfo.nAttrs = updateInfo.nAttrs;
    }

    protected override object GetIdentifier(SiSBlockInfo info)
    {
      // Block entries are matched by nID.
      return info.nID;
    }

    /// <summary>
    /// Creates a new SiCSidePanelItemViewModel
    /// </summary>
    /// <returns>the new SiCSidePanelItemViewModel</returns>
    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      return new SiCRadioButtonViewModel(this);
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
      // The response gets the block record from DeepCopy with isSelected set to the checkbox
      // value, which can be null for an indeterminate checkbox.
      responseData.m_BlockInfo = ItemInfo.DeepCopy();
      responseData.m_BlockInfo.isSelected = newSelectionStatus;
    }
  }
}
