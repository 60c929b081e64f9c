/*
 * Adapts a WPF ItemsControl to the selection-list interfaces by splitting incoming
 * config-parameter items between two models. Items of the five check kinds go to
 * ParameterOptionModel. Every other item goes to ParameterModel, and if that item is marked
 * selected, its data is pushed into ParameterDetails. Each add, update or remove first sets the
 * item's m_bNewParameterMode flag. Key, visibility, list type, container type and selected item
 * all come from ParameterModel alone.
 */
using VelleVan;
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.SelectionList;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Controls.SelectionList.Config;
using SiCommonGUI.Controls.SelectionList;

namespace ElteLix.Controls.SelectionList.Config {
  /// <summary>
  /// SiCConfigParameterListItemsControl
  /// </summary>
  public class SiCConfigParameterListItemsControl : ItemsControl, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType> {

    /// <summary>
    /// Registered without default values or callbacks, so the WPF default is null; the instance
    /// constructor supplies the real models.
    /// </summary>
    public static readonly DependencyProperty ParameterModelProperty = DependencyProperty.Register(nameof(ParameterModel),
      typeof(SiCConfigParameterListModel), typeof(SiCConfigParameterListItemsControl));

    public static readonly DependencyProperty ParameterOptionModelProperty = DependencyProperty.Register(nameof(ParameterOptionModel),
      typeof(SiCConfigParameterOptionListModel), typeof(SiCConfigParameterListItemsControl));

    public static readonly DependencyProperty ParameterDetailsProperty = DependencyProperty.Register(nameof(ParameterDetails),
      typeof(SiCConfigParameterDetails), typeof(SiCConfigParameterListItemsControl));

    public SiCConfigParameterListModel ParameterModel {
      get { return (SiCConfigParameterListModel)GetValue(ParameterModelProperty); }
      set { SetValue(ParameterModelProperty, value); }
    }

    public SiCConfigParameterOptionListModel ParameterOptionModel {
      get { return (SiCConfigParameterOptionListModel)GetValue(ParameterOptionModelProperty); }
      set { SetValue(ParameterOptionModelProperty, value); }
    }

    public SiCConfigParameterDetails ParameterDetails {
      get { return (SiCConfigParameterDetails)GetValue(ParameterDetailsProperty); }
      set { SetValue(ParameterDetailsProperty, value); }
    }

    /// <summary>
    /// Gives each instance its own three models; the interface methods below use them without null
    /// checks, so later assigning null to any of these properties makes those methods throw.
    /// </summary>
    public SiCConfigParameterListItemsControl() {
      ParameterModel = new SiCConfigParameterListModel();
      ParameterOptionModel = new SiCConfigParameterOptionListModel();
      ParameterDetails = new SiCConfigParameterDetails();
    }

    static SiCConfigParameterListItemsControl() {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCConfigParameterListItemsControl), new FrameworkPropertyMetadata(typeof(SiCConfigParameterListItemsControl)));
    }

    #region Implementation of SiISelectionList

    /// <summary>
    /// The key is stored on the model rather than the control; the cast reaches it through the
    /// model's notify-object base class.
    /// </summary>
    public SiCSelectionListKey GuiElementKey {
      get { return ((SiCSelectableItemsNotifyObject<SiCSelectionListKey, SiISelectionListItem>)ParameterModel).GuiElementKey; }
      set { ((SiCSelectableItemsNotifyObject<SiCSelectionListKey, SiISelectionListItem>)ParameterModel).GuiElementKey = value; }
    }

    /// <summary>
    /// Bulk adds skip the option split, the new-parameter-mode flag and the details update; every
    /// entry goes straight into ParameterModel.
    /// </summary>
    public void AddRange(System.Collections.IList list) {
      ParameterModel.AddRange(list);
    }

    /// <summary>
    /// SetNewParameterMode has already cast info, so a non-SiSConfigParametersInfo argument throws
    /// there. For example, a SiECheckKinematics item lands in the option model and never touches
    /// ParameterDetails, while any other kind joins the main list and fills the details only if its
    /// isSelected is true.
    /// </summary>
    public void AddItem(SiSListItemInfoBase info) {
      SetNewParameterMode(info);
      switch (((SiSConfigParametersInfo)info).m_eParameters) {
      case SiEConfigParameters.SiECheckKinematics:
      case SiEConfigParameters.SiECheckAND_Calibration:
      case SiEConfigParameters.SiECheckAND_SecondCalibration:
      case SiEConfigParameters.SiECheckAND_EstimateEccentricity:
      case SiEConfigParameters.SiECheckAND_ApplyNewValues:
        ParameterOptionModel.AddItem(info);
        break;
      default:
        ParameterModel.AddItem(info);
        ApplySelection(info);
        break;
      }
    }

    /// <summary>
    /// Same routing as AddItem; for main-list items the details are refreshed from info whatever
    /// the model reports, and the model's result is returned unchanged.
    /// </summary>
    public bool UpdateItem(SiSListItemInfoBase info) {
      SetNewParameterMode(info);
      switch (((SiSConfigParametersInfo)info).m_eParameters) {
      case SiEConfigParameters.SiECheckKinematics:
      case SiEConfigParameters.SiECheckAND_Calibration:
      case SiEConfigParameters.SiECheckAND_SecondCalibration:
      case SiEConfigParameters.SiECheckAND_EstimateEccentricity:
      case SiEConfigParameters.SiECheckAND_ApplyNewValues:
        return ParameterOptionModel.UpdateItem(info);
      default:
        bool result = ParameterModel.UpdateItem(info);
        ApplySelection(info);
        return result;
      }
    }

    /// <summary>
    /// Removal never touches ParameterDetails, so the details of a removed selected item stay shown
    /// until another selected item is added or updated.
    /// </summary>
    public bool RemoveItem(SiSListItemInfoBase info) {
      SetNewParameterMode(info);
      switch (((SiSConfigParametersInfo)info).m_eParameters) {
      case SiEConfigParameters.SiECheckKinematics:
      case SiEConfigParameters.SiECheckAND_Calibration:
      case SiEConfigParameters.SiECheckAND_SecondCalibration:
      case SiEConfigParameters.SiECheckAND_EstimateEccentricity:
      case SiEConfigParameters.SiECheckAND_ApplyNewValues:
        return ParameterOptionModel.RemoveItem(info);
      default:
        return ParameterModel.RemoveItem(info);
      }
    }

    /// <summary>
    /// ParameterDetails is not reset here, so it keeps the last selected item's data.
    /// </summary>
    public void ClearItems() {
      ParameterModel.ClearItems();
      ParameterOptionModel.ClearItems();
    }

    /// <summary>
    /// Only the main model's type is read or written; the option model is left as it is.
    /// </summary>
    public SiESelectionListType SelectionListType {
      get { return ParameterModel.SelectionListType; }
      set { ParameterModel.SelectionListType = value; }
    }

    /// <summary>
    /// Setter-only explicit implementation that forwards to WPF's IsEnabled, which also disables
    /// the control's content through property inheritance.
    /// </summary>
    bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled {
      set {
        IsEnabled = value;
      }
    }

    /// <summary>
    /// This member hides UIElement.IsVisible when accessed through this type, returning the model's
    /// flag instead of the layout-computed visibility.
    /// </summary>
    public bool IsVisible {
      get { return ((SiCItemNotifyObject)ParameterModel).IsVisible; }
      set { ((SiCItemNotifyObject)ParameterModel).IsVisible = value; }
    }

    public bool ShowOnCrystalLayer() {
      return true;
    }

    public System.Type ContainerType {
      get { return ParameterModel.ContainerType; }
    }

    public object GetSelectedItem() {
      return ParameterModel.GetSelectedItem();
    }

    /// <summary>
    /// Mutates the caller's info object in place before routing, so the flag stays set even if the
    /// model rejects the item.
    /// </summary>
    private void SetNewParameterMode(SiSListItemInfoBase info) {
      ((SiSConfigParametersInfo)info).m_bNewParameterMode = true;
    }

    /// <summary>
    /// Only an isSelected of true updates the details; null or false leaves the previous details in
    /// place, so the panel shows the last selected item seen.
    /// </summary>
    private void ApplySelection(SiSListItemInfoBase info) {
      SiSConfigParametersInfo parametersInfo = info as SiSConfigParametersInfo;
      if (parametersInfo != null && parametersInfo.isSelected.HasValue && parametersInfo.isSelected.Value) {
        ParameterDetails.SetParameterDetails(parametersInfo);
      }
    }

    #endregion
  }
}
