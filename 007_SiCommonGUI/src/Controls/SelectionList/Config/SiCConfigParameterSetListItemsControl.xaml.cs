/*
 * An ItemsControl that shows parameter sets and, for the selected set, its parameters, spreading
 * incoming data over four dependency-property models: the set list, a parameter list, an option
 * list and a details object. Each add, update or remove call carries a parameter-set record. When
 * that record is selected, each of its parameters is put into new-parameter mode and routed by
 * kind: option kinds go to the option model and all other kinds to the parameter model. On add and
 * update, a selected plain parameter is also pushed into the details. OnApplyTemplate wires the
 * template's combo box and its delete, save-as and rename buttons. Each of these sends the current
 * set with a preset command through the selection-list manager.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Config
{
  public class SiCConfigParameterSetListItemsControl : ItemsControl, SiISelectionList
  {
    #region PROPERTIES

    public SiCConfigParameterSetListModel ParameterSetModel
    {
      set { SetValue(ParameterSetModelProperty, value); }
      get { return (SiCConfigParameterSetListModel)GetValue(ParameterSetModelProperty); }
    }

    /// <summary>
    /// Registered without a default value; the instance constructor assigns a fresh model, so each
    /// control gets its own models instead of sharing one default.
    /// </summary>
    public static readonly DependencyProperty ParameterSetModelProperty =
        DependencyProperty.Register("ParameterSetModel", typeof(SiCConfigParameterSetListModel),
          typeof(SiCConfigParameterSetListItemsControl));

    public SiCConfigParameterListModel ParameterModel
    {
      set { SetValue(ParameterModelProperty, value); }
      get { return (SiCConfigParameterListModel)GetValue(ParameterModelProperty); }
    }

    public static readonly DependencyProperty ParameterModelProperty =
        DependencyProperty.Register("ParameterModel", typeof(SiCConfigParameterListModel),
          typeof(SiCConfigParameterSetListItemsControl));

    public SiCConfigParameterOptionListModel ParameterOptionModel
    {
      set { SetValue(ParameterOptionModelProperty, value); }
      get { return (SiCConfigParameterOptionListModel)GetValue(ParameterOptionModelProperty); }
    }

    public static readonly DependencyProperty ParameterOptionModelProperty =
        DependencyProperty.Register("ParameterOptionModel", typeof(SiCConfigParameterOptionListModel),
          typeof(SiCConfigParameterSetListItemsControl));

    public SiCConfigParameterDetails ParameterDetails
    {
      set { SetValue(ParameterDetailsProperty, value); }
      get { return (SiCConfigParameterDetails)GetValue(ParameterDetailsProperty); }
    }

    public static readonly DependencyProperty ParameterDetailsProperty =
        DependencyProperty.Register("ParameterDetails", typeof(SiCConfigParameterDetails),
          typeof(SiCConfigParameterSetListItemsControl));

    #endregion

    #region CONSTRUCTION


    /// <summary>
    /// Each control starts with its own four models; an outside binding or setter can replace them
    /// later.
    /// </summary>
    public SiCConfigParameterSetListItemsControl()
    {
      ParameterSetModel = new SiCConfigParameterSetListModel();
      ParameterModel = new SiCConfigParameterListModel();
      ParameterOptionModel = new SiCConfigParameterOptionListModel();
      ParameterDetails = new SiCConfigParameterDetails();
    }

    /// <summary>
    /// Points the default style key at this type so the control takes its template from its own
    /// theme style.
    /// </summary>
    static SiCConfigParameterSetListItemsControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCConfigParameterSetListItemsControl),
          new FrameworkPropertyMetadata(typeof(SiCConfigParameterSetListItemsControl)));
    }

    #endregion

    #region METHODS

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      if (Template == null)
      {
        return;
      }

      // The template must provide all four named parts with these exact types, because the
      // handlers below are attached without null checks.
      var theComboBox = Template.FindName("ParameterSetComboBox", this) as ComboBox;
      var theDeleteButton = Template.FindName("ActiveSetDelete", this) as Button;
      var theSaveAsButton = Template.FindName("ActiveSetSaveAs", this) as Button;
      var theRenameButton = Template.FindName("ActiveSetRename", this) as Button;

      // A selection change sends SET_ACTIVE; the three buttons send DELETE, SAVE_AS and RENAME.
      theComboBox.SelectionChanged += OnSetChanged;
      theDeleteButton.Click += OnActiveSetDelete;
      theSaveAsButton.Click += OnActiveSetSaveAs;
      theRenameButton.Click += OnActiveSetRename;
    }

    #endregion
    #region SiISelectionList Members

    /// <summary>
    /// The key, list type, visibility and container type all belong to the set model, so the
    /// selection-list manager treats this control as the set list.
    /// </summary>
    public SiCSelectionListKey GuiElementKey
    {
      get
      {
        return ParameterSetModel.GuiElementKey;
      }
      set
      {
        ParameterSetModel.GuiElementKey = value;
      }
    }

    public void AddRange(IList list)
    {
      ParameterSetModel.AddRange(list);
    }

    /// <summary>
    /// The info must be a SiSParameterSetDTOInfo. Parameters are processed only when isSelected is
    /// exactly true; null or false skips them. Example: a selected set with a CC_Options entry and
    /// a selected plain entry sends the first to the option model, and the second to the parameter
    /// model and into the details.
    /// </summary>
    public void AddItem(SiSListItemInfoBase info)
    {
      var paramSetInfo = info as SiSParameterSetDTOInfo;

      if (paramSetInfo.isSelected == true)
      {
        foreach (SiSConfigParametersInfo paramValues in paramSetInfo.m_Parameters)
        {
          SetNewParameterMode(paramValues);

          switch (paramValues.m_eParameters)
          {
            // Option-type parameters go to ParameterOptionModel, all others to ParameterModel.
            case SiEConfigParameters.U_NecessaryOptions:
            case SiEConfigParameters.U_SameForAllOptions:
            case SiEConfigParameters.CC_Options:
              ParameterOptionModel.AddItem(paramValues);
              break;
            default:
              ParameterModel.AddItem(paramValues);
              ApplySelection(paramValues);
              break;
          }
        }
      }

      // The set itself is added whether or not it is selected, after its parameters.
      ParameterSetModel.AddItem(paramSetInfo);

    }

    /// <summary>
    /// Same routing as AddItem. The result of the set update is returned.
    /// </summary>
    public bool UpdateItem(SiSListItemInfoBase info)
    {
      // For a selected set, each parameter is updated in its model before the set. Plain
      // parameters go through ApplySelection again, so one that is now selected refreshes the
      // details.
      var paramSetInfo = info as SiSParameterSetDTOInfo;

      bool retValue;
      if (paramSetInfo.isSelected == true)
      {
        foreach (SiSConfigParametersInfo paramValues in paramSetInfo.m_Parameters)
        {
          SetNewParameterMode(paramValues);
          switch (paramValues.m_eParameters)
          {
            case SiEConfigParameters.U_NecessaryOptions:
            case SiEConfigParameters.U_SameForAllOptions:
            case SiEConfigParameters.CC_Options:
              retValue = ParameterOptionModel.UpdateItem(paramValues);
              break;
            default:
              ParameterModel.UpdateItem(paramValues);
              ApplySelection(paramValues);
              break;
          }
        }
      }

      return ParameterSetModel.UpdateItem(paramSetInfo);
    }

    /// <summary>
    /// Same routing as AddItem. The results of the parameter
    /// removals are overwritten by the set removal result.
    /// </summary>
    public bool RemoveItem(SiSListItemInfoBase info)
    {
      // No ApplySelection is run on removal, so the details keep whatever they last showed.
      var paramSetInfo = info as SiSParameterSetDTOInfo;

      bool retValue;
      if (paramSetInfo.isSelected == true)
      {
        foreach (SiSConfigParametersInfo paramValues in paramSetInfo.m_Parameters)
        {
          SetNewParameterMode(paramValues);

          switch (paramValues.m_eParameters)
          {
            case SiEConfigParameters.U_NecessaryOptions:
            case SiEConfigParameters.U_SameForAllOptions:
            case SiEConfigParameters.CC_Options:
              retValue = ParameterOptionModel.RemoveItem(paramValues);
              break;
            default:
              retValue = ParameterModel.RemoveItem(paramValues);
              break;
          }
        }
      }

      return ParameterSetModel.RemoveItem(paramSetInfo);
    }

    /// <summary>
    /// ParameterDetails is not cleared here, only the three list models.
    /// </summary>
    public void ClearItems()
    {
      ParameterSetModel.ClearItems();
      ParameterModel.ClearItems();
      ParameterOptionModel.ClearItems();
    }

    public SiESelectionListType SelectionListType
    {
      set { ParameterSetModel.SelectionListType = value; }
      get { return ParameterSetModel.SelectionListType; }
    }

    public bool IsVisible
    {
      set { ParameterSetModel.IsVisible = value; }
      get { return ParameterSetModel.IsVisible; }
    }

    /// <summary>
    /// This list always reports that it appears on the crystal layer.
    /// </summary>
    public bool ShowOnCrystalLayer()
    {
      return true;
    }

    /// <summary>
    /// The explicit interface setter forwards to the control's own IsEnabled, not to the set model.
    /// </summary>
    bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled
    {
      set { this.IsEnabled = value; }
    }

    public Type ContainerType
    {
      get { return ParameterSetModel.ContainerType; }
    }

    #endregion

    #region GetItem

    /// <summary>
    /// The selection comes from the set model, not from the parameter or option lists.
    /// </summary>
    public object GetSelectedItem()
    {
      return ParameterSetModel.GetSelectedItem();
    }

    #endregion // GetItem

    #region EVENTS

    /// <summary>
    /// A change that only removes items sends nothing. When items were added, the set current in
    /// the view is sent as SET_ACTIVE.
    /// </summary>
    public void OnSetChanged(object sender, SelectionChangedEventArgs e)
    {

      if (e.AddedItems.Count > 0)
      {
        SiSParameterSetDTOInfo currentSet = GetCurrentSet();
        currentSet.m_ePresetCommand = SiEPresetCommand.SET_ACTIVE;
        SendMessage(currentSet);
      }
    }

    /// <summary>
    /// Each button handler sends nothing when the view has no current set.
    /// </summary>
    public void OnActiveSetDelete(object sender, RoutedEventArgs e)
    {
      SiSParameterSetDTOInfo currentSet = GetCurrentSet();
      if (currentSet == null)
      {
        return;
      }
      currentSet.m_ePresetCommand = SiEPresetCommand.DELETE;
      SendMessage(currentSet);
    }

    public void OnActiveSetRename(object sender, RoutedEventArgs e)
    {
      SiSParameterSetDTOInfo currentSet = GetCurrentSet();
      if (currentSet == null)
      {
        return;
      }
      currentSet.m_ePresetCommand = SiEPresetCommand.RENAME;
      SendMessage(currentSet);
    }

    public void OnActiveSetSaveAs(object sender, RoutedEventArgs e)
    {
      SiSParameterSetDTOInfo currentSet = GetCurrentSet();
      if (currentSet == null)
      {
        return;
      }
      currentSet.m_ePresetCommand = SiEPresetCommand.SAVE_AS;
      SendMessage(currentSet);
    }

    #endregion //EVENTS

    #region PRIVATE

    /// <summary>
    /// Wraps the set record in a PROCESS message for the CONTROLLER target with the default target
    /// kind. Callers must set m_ePresetCommand on the record before calling.
    /// </summary>
    private void SendMessage(SiSParameterSetDTOInfo paramSetInfo)
    {
      var data = new SiSMessageWFASelectionListData();
      data.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CONTROLLER, default(SiESelectionTargetKind));
      data.selectionClickType = SiESelectionClickType.PROCESS;
      data.m_ParameterSetDTOInfo = paramSetInfo;
      SiCSelectionListManager.Instance.Send(data);
    }

    /// <summary>
    /// The view's current item is an item control model wrapping an icon presenter button, and the
    /// set record is taken from that button's ItemInfo. The result is null when the view has no
    /// current item.
    /// </summary>
    private SiSParameterSetDTOInfo GetCurrentSet()
    {
      SiSParameterSetDTOInfo retValue = null;
      var selectedSet = ParameterSetModel.ItemsViewSource.View.CurrentItem;
      if (selectedSet != null)
      {
        retValue = (SiSParameterSetDTOInfo)((SiCSelectionListItemCtrlModel<SiSParameterSetDTOInfo, SiCIconPresenterButton>)selectedSet).ItemControl.ItemInfo;
      }

      return retValue;
    }

    /// <summary>
    /// The info must be a SiSConfigParametersInfo, or the cast throws.
    /// </summary>
    private void SetNewParameterMode(SiSListItemInfoBase info)
    {
      ((SiSConfigParametersInfo)info).m_bNewParameterMode = true;
    }

    /// <summary>
    /// The details change only when the nullable isSelected is true; null or false leaves them
    /// untouched.
    /// </summary>
    private void ApplySelection(SiSListItemInfoBase info)
    {
      var paramValues = info as SiSConfigParametersInfo;
      if (paramValues != null && paramValues.isSelected.HasValue && paramValues.isSelected.Value == true)
      {
        ParameterDetails.SetParameterDetails(paramValues);
      }
    }

    #endregion //PRIVATE
  }
}
