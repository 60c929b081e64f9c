/*
 * Wraps a mill mode record, keyed by its eMillMode value, as a side-panel radio-button entry. Its
 * description and icon come from the resource patterns passed to the base constructor. A set
 * feedback value supplies a resource tooltip. Update copies the mode and the feedback from each
 * incoming record and always re-raises the tooltip notifications. FillResponseData reports only
 * the mode.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.CustomControls;
using System.Runtime.CompilerServices;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  internal class SiCMillModeAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMillModeInfo>
  {
    public override SiESelectionTargetKind SelectionTargetKind
    {
      get { return SiESelectionTargetKind.MillMode; }
    }

    public override object ToolTip
    {
      get
      {
        // Without feedback the tooltip is null. Null is also passed as the lookup fallback, so a
        // missing resource gives null as well.
        string eMillModeFeedbackText = null;
        if (ItemInfo.eMillModeFeedback != EMillModeFeedback.Notset)
        {
          eMillModeFeedbackText = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillModeFeedback, null);
        }
        return eMillModeFeedbackText;
      }
    }

    public override bool IsToolTipAvailable
    {
      get
      {
        // Any set feedback makes a tooltip available; otherwise the base decides.
        if (ItemInfo.eMillModeFeedback != EMillModeFeedback.Notset)
          return true;
        return base.IsToolTipAvailable;
      }
    }

    public SiCMillModeAdapterViewModel(SiSMillModeInfo itemInfo)
      : base(itemInfo, "IDS_{0}", "IDI_{0}32")
    {
    }

    protected override object GetIdentifier(SiSMillModeInfo info)
    {
      return info.eMillMode;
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
    /// <param name="responseData"></param>
    /// <param name="newSelectionStatus"></param>
    /// <param name="newRangeInfo"></param>
    public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
    {
      // The selection status and range info are ignored; only the mode is reported.
      responseData.m_eMillMode = ItemInfo.eMillMode;
    }

    public override void Update(SiSMillModeInfo updateInfo)
    {
      base.Update(updateInfo);

      // These copies have no Notset check, so an update without feedback clears the previous
      // feedback.
      if (updateInfo.eMillMode != ItemInfo.eMillMode)
      {
        ItemInfo.eMillMode = updateInfo.eMillMode;
      }
      if (updateInfo.eMillModeFeedback != ItemInfo.eMillModeFeedback)
      {
        ItemInfo.eMillModeFeedback = updateInfo.eMillModeFeedback;
      }

      // The notifications are raised on every update, whether or not anything changed.
      OnPropertyChanged("ToolTip");
      OnPropertyChanged("IsToolTipAvailable");
    }
  }
}
