/*
 * An icon button that shows one config-parameter check option and reports clicks as a selection
 * message. On each new item info, it picks a template once from the parameter kind, copies the
 * selected state into IsChecked and refreshes the view model that is its DataContext. A click does
 * not flip IsChecked locally; it sends a deep copy with the selection inverted. IsChecked only
 * changes when updated info arrives.
 */
using System.ComponentModel;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.Base;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Controls.SelectionList.Config;

namespace ElteLix.Controls.SelectionList.Config {
  class SiCIconPresenterButtonConfigParametersCheckbox : SiCIconPresenterButton, INotifyPropertyChanged {
    #region Events

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    private bool isChecked;
    /// <summary>
    /// Holds the last copy sent on click; it stays null until the first click, so the automation
    /// identifier is null before then.
    /// </summary>
    private SiSConfigParametersInfo _parametersInfo;
    private string _templateName;

    #region Properties

    public SiSConfigParametersInfo ParameterInfo { get { return (SiSConfigParametersInfo)ItemInfo; } }

    public bool IsChecked {
      get { return this.isChecked; }
      set {
        this.isChecked = value;
        this.InvokePropertyChanged(new PropertyChangedEventArgs("IsChecked"));
      }
    }

    /// <summary>
    /// Null until an item info of a known kind arrives; after that it is fixed for this instance.
    /// </summary>
    protected override string TemplateName => _templateName;

    private SiCConfigParametersInfoViewModel ConfigParamsVM { get; set; }

    #endregion Properties

    public SiCIconPresenterButtonConfigParametersCheckbox()
    {
      this.ConfigParamsVM = new SiCConfigParametersInfoViewModel();
      this.DataContext = this.ConfigParamsVM;
    }

    public void InvokePropertyChanged(System.ComponentModel.PropertyChangedEventArgs e) {
      PropertyChangedEventHandler handler = this.PropertyChanged;
      handler?.Invoke(this, e);
    }

    /// <summary>
    /// the action to perform when the icon has been clicked
    /// toggle isChecked and send it back to the server.
    /// </summary>
    protected override void OnIconClicked(object sender, SiESelectionClickType clickType) {
      // Deep-copying keeps the inverted selection out of the ItemInfo this button is still
      // displaying.
      SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData {
        selectionListKey = this.ListKey,
        selectionClickType = clickType,
        m_ParameterInfo = SiCDeepCopyHelper.DeepCopy((SiSConfigParametersInfo)this.ItemInfo)
      };
      // Example: if IsChecked is true, the message carries isSelected false, and the box stays
      // checked until the updated info comes back.
      messageData.m_ParameterInfo.m_checkedInfo.isSelected = !IsChecked;
      _parametersInfo = messageData.m_ParameterInfo;
      this.SendResponse(messageData);
    }

    protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo) {
      base.OnItemInfoChanged(oldItemInfo, newItemInfo);
      SiSConfigParametersInfo info = newItemInfo as SiSConfigParametersInfo;
      if (info == null)
      {
        return;
      }

      // The template is chosen only once, so later info of a different kind does not switch it. An
      // unknown kind leaves the name empty, so the next info tries again.
      if (string.IsNullOrEmpty(_templateName))
      {
        if (info.m_eParameters == SiEConfigParameters.SiECheckAND_Calibration
          || info.m_eParameters == SiEConfigParameters.SiECheckAND_ApplyNewValues)
        {
          _templateName = "SiRConfigParameterOptionButton";
        }

        if (info.m_eParameters == SiEConfigParameters.SiECheckAND_EstimateEccentricity)
        {
          _templateName = "SiRConfigParameterCheckButton";
        }
        if (info.m_eParameters == SiEConfigParameters.SiECheckAND_SecondCalibration)
        {
          _templateName = "SiRConfigParameterCheckButton";
        }
        if (info.m_eParameters == SiEConfigParameters.SiECheckKinematics)
        {
          _templateName = "SiRConfigParameterCheckButton";
        }
        LoadTemplate();
      }

      // A null isSelected leaves IsChecked at its previous value.
      if (info.m_checkedInfo.isSelected.HasValue) {
        this.IsChecked = info.m_checkedInfo.isSelected.Value;
      }

      this.ConfigParamsVM.Update(info, true);
    }

    protected override object GetAutomationIdentification() {
      return _parametersInfo != null ? _parametersInfo.m_eParameters : (object)null;
    }

    /// <summary>
    /// Matches on parameter kind plus group ID compared case-insensitively, so group IDs "A" and
    /// "a" count as the same item.
    /// </summary>
    public override bool IsInfoMatchesTo(SiSListItemInfoBase info) {
      SiSConfigParametersInfo parameterInfo = info as SiSConfigParametersInfo;
      return parameterInfo != null
        && this.ParameterInfo.m_eParameters == parameterInfo.m_eParameters
        && string.Compare(this.ParameterInfo.m_sGroupID, parameterInfo.m_sGroupID, true) == 0;
    }
  }
}
