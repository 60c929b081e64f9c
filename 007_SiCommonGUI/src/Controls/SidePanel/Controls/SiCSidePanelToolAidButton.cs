/*
 * A side-panel button that renders one tool-aid item. It chooses its template, visual state and
 * child controls from the item's type and function, and it reports clicks and slider moves back as
 * selection-list messages. OnItemInfoChanged stores the item's function and type, converts the
 * ToolAidItemType entry of DataObject to flags, loads a named template when none is set, and
 * pushes selection and range into whichever child controls exist. OnApplyTemplate finds the
 * multi-button and toggle button in the icon presenter and moves event subscriptions from a
 * replaced multi-button to the new one. OnIconClicked and MultiButtonSliderValueChanged build
 * SiSMessageWFASelectionListData carrying the list key and pass it to SendResponse.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using System;
using System.Windows;
using System.Windows.Automation;
using SiCommonGUI.Controls.SidePanel.Manager;
using FenraNo;


namespace SiCommonGUI.Controls.SidePanel.Controls
{
  /// <summary>
  /// The default implementation of a SiCIconPresenterButton for the ToolAid.
  /// </summary>
  public class SiCSidePanelToolAidButton : SiCSidePanelToolAidButtonBase<SiSToolAidItemInfo>
  {
    #region private fields

    private SiCSidePanelMultiButton multiButton;
    /// <summary>
    /// Holds the last range received in OnItemInfoChanged, so that a multi-button found by a later
    /// template application can still be set up with it.
    /// </summary>
    private SiSRangeInfo rangeInfo;
    /// <summary>
    /// Found in the template only for radio-button and switch items; OnIconClicked reads it for
    /// switch items.
    /// </summary>
    private System.Windows.Controls.Primitives.ToggleButton toggleButton;

    #endregion private fields

    #region properties

    /// <summary>
    /// The type needed for DataTemplateSelection.
    /// </summary>
    public SiEToolAidItemType SiEToolAidItemType
    {
      get;
      private set;
    }

    /// <summary>
    /// The function needed to set the ToolAid Item active or passive.
    /// </summary>
    public SiEToolAidFunction ToolAidFunction
    {
      get;
      private set;
    }

    #endregion properties

    #region Method - Overrides

    /// <see cref="SiCSidePanelItemBaseControl{SiSToolAidItemInfo}.IsInfoMatchesTo"/>
    public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
    {
      // Infos of any other type never match.
      var toolAidInfo = info as SiSToolAidItemInfo;

      if (toolAidInfo == null)
        return false;

      // Two infos match when they carry the same tool-aid function, whatever their type or
      // selection.
      return ItemInfo.m_eToolAidFunction == toolAidInfo.m_eToolAidFunction;
    }

    /// <see cref="SiCIconPresenterButton.OnApplyTemplate"/>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      // Kept so that handlers can be moved off the old instance when the new template yields a
      // different multi-button.
      var oldMultiButton = this.multiButton;

      // The icon presenter's template must be applied first, so that its visual tree exists for
      // FindChild.
      this.IconPresenter.ApplyTemplate();
      this.multiButton = FenraNo.SiCVisualTreeTools.FindChild<SiCSidePanelMultiButton>(this.IconPresenter);

      // Acts only when the instance changed, so reapplying the same template does not subscribe
      // the handlers twice.
      if (oldMultiButton != this.multiButton)
      {
        if (oldMultiButton != null)
        {
          oldMultiButton.SliderValueChanged -= this.MultiButtonSliderValueChanged;
          oldMultiButton.PreviewToggle -= MultiButtonPreviewToggle;
        }

        if (this.multiButton != null)
        {
          // Uses the stored range because OnItemInfoChanged may have run before this multi-button
          // existed.
          this.multiButton.SetupSlideBar(this.rangeInfo);
          multiButton.SliderValueChanged += this.MultiButtonSliderValueChanged;
          multiButton.PreviewToggle += MultiButtonPreviewToggle;

          // Radio and slide behaviour follow the stored item type; for example, an eTAIT_SLIDER
          // item gets CanSlide true and IsRadioButton false.
          multiButton.IsRadioButton = this.SiEToolAidItemType == SiEToolAidItemType.eTAIT_RADIO_BUTTON;
          multiButton.CanSlide = this.SiEToolAidItemType == SiEToolAidItemType.eTAIT_SLIDER;
          multiButton.IsChecked = this.isSelected;
        }
      }

      // The type is read from DataObject rather than from the property, and any type not listed in
      // the cases throws.
      switch (DataObject.Get<SiEToolAidItemType>("ToolAidItemType"))
      {
          
        case SiEToolAidItemType.eTAIT_HELPTEXT:
          bool helpTextOn = SiCSidePanelManager.Instance.SidePanelToolAid.ShowHelpText;
          // Restores the help-text state from the shared tool-aid setting, so a recreated template
          // matches the current on or off value.
          VisualStateManager.GoToState(this.IconPresenter, helpTextOn ? "HelpTextOn" : "HelpTextOff", true);
          return;

        case SiEToolAidItemType.eTAIT_RADIO_BUTTON:
        case SiEToolAidItemType.eTAIT_SWITCH:

          // The toggle button is looked up again on every template application and stored for
          // OnIconClicked and OnItemInfoChanged.
          toggleButton = FenraNo.SiCVisualTreeTools.FindChild<System.Windows.Controls.Primitives.ToggleButton>(this.IconPresenter);

          if (toggleButton == null)
            return;

          toggleButton.IsChecked = isSelected;

          return;

        case SiEToolAidItemType.eTAIT_Undefined:
        case SiEToolAidItemType.eTAIT_ACTIONBUTTON:
        case SiEToolAidItemType.eTAIT_HEADER:
        case SiEToolAidItemType.eTAIT_SLIDER:

          return;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <see cref="SiCIconPresenterButton.OnIconClicked"/>
    protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
    {
      // Clicks are ignored until tool-aid item info has been assigned.
      if (!(ItemInfo is SiSToolAidItemInfo))
        return;

      SiEToolAidItemType eToolAidItemType = DataObject.Get<SiEToolAidItemType>("ToolAidItemType");
      switch (eToolAidItemType)
      {
        case SiEToolAidItemType.eTAIT_Undefined:
        case SiEToolAidItemType.eTAIT_HEADER:
        case SiEToolAidItemType.eTAIT_SLIDER:

          break;

        case SiEToolAidItemType.eTAIT_HELPTEXT:
          // Help text flips the shared setting and the visual state locally and sends no response.
          bool oldShow = SiCSidePanelManager.Instance.SidePanelToolAid.ShowHelpText;
          bool showHelpText = !oldShow;

          // only the control knows how to handle this correctly
          SiCSidePanelManager.Instance.SidePanelToolAid.ShowHelpText = showHelpText;
          VisualStateManager.GoToState(this.IconPresenter, showHelpText ? "HelpTextOn" : "HelpTextOff", true);
          return;

        case SiEToolAidItemType.eTAIT_SWITCH:
          // Admin infos go into m_ToolAidAdminItemInfo and all others into m_ToolAidItemInfo, so
          // exactly one of the two fields is set.
          SiSMessageWFASelectionListData checkBoxData = new SiSMessageWFASelectionListData()
          {
            selectionListKey = ListKey,
            selectionClickType = clickType,
            m_ToolAidItemInfo = this.ItemInfo is SiSToolAidAdminItemInfo ? null : ItemInfo,
            m_ToolAidAdminItemInfo = ItemInfo is SiSToolAidAdminItemInfo ? (SiSToolAidAdminItemInfo)ItemInfo : null
          };

          // The item's selection becomes the negated checked state; for example, a checked toggle
          // gives isSelected false. This happens before the response is sent.
          ItemInfo.isSelected = !this.toggleButton.IsChecked;
          SendResponse(checkBoxData);
          break;

        case SiEToolAidItemType.eTAIT_RADIO_BUTTON:
          SiSMessageWFASelectionListData radioButtonData = new SiSMessageWFASelectionListData()
          {
            selectionListKey = ListKey,
            selectionClickType = clickType,
            m_ToolAidItemInfo = this.ItemInfo is SiSToolAidAdminItemInfo ? null : ItemInfo,
            m_ToolAidAdminItemInfo = ItemInfo is SiSToolAidAdminItemInfo ? (SiSToolAidAdminItemInfo)ItemInfo : null
          };

          // Radio and action buttons send the same message shape as switches but leave the item's
          // selection unchanged.
          SendResponse(radioButtonData);
          break;

        case SiEToolAidItemType.eTAIT_ACTIONBUTTON:
          SiSMessageWFASelectionListData actionButtonData = new SiSMessageWFASelectionListData()
          {
            selectionListKey = ListKey,
            selectionClickType = clickType,
            m_ToolAidItemInfo = this.ItemInfo is SiSToolAidAdminItemInfo ? null : ItemInfo,
            m_ToolAidAdminItemInfo = ItemInfo is SiSToolAidAdminItemInfo ? (SiSToolAidAdminItemInfo)ItemInfo : null
          };

          SendResponse(actionButtonData);
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
    {
      base.OnItemInfoChanged(oldItemInfo, newItemInfo);

      // Null infos and infos of other types stop after the base handling, so function, type and
      // template stay as they were.
      if (newItemInfo == null)
      {
        return;
      }

      var itemInfo = newItemInfo as SiSToolAidItemInfo;
      if (itemInfo == null)
      {
        return;
      }

      // Undefined values do not overwrite an earlier function or type, so a partial update keeps
      // the earlier ones.
      if (itemInfo.m_eToolAidFunction != SiEToolAidFunction.eUndefined)
      {
        ToolAidFunction = itemInfo.m_eToolAidFunction;
      }

      if (itemInfo.m_eToolAidItemType != SiEToolAidItemType.eTAIT_Undefined)
      {
        this.SiEToolAidItemType = itemInfo.m_eToolAidItemType;
      }

      // Only insert messages set the shortcut key, which becomes the item's function.
      if (itemInfo.eMsgAction == SiEMessageAction.eMA_Insert)
      {
        ShortcutKey = itemInfo.m_eToolAidFunction;
      }

      //in case any structural change or moe of resources 
      //convert data toolbox enum entries to a string
      //so the Data Template gets applied 
      this.DataObject.EnumToFlags(DataObject["ToolAidItemType"], (name) =>
      {
        // Turns each enum name into a flag name; for example, eTAIT_SLIDER becomes IsSLIDER.
        return name.Replace("eTAIT_", "Is");
      }, null);

      // don't set the template, when we have a manual set style
      if (this.templateName == null && itemInfo.m_eToolAidItemType != SiEToolAidItemType.eTAIT_Undefined)
      {
        // Picks a template by item type, which the function switch below may replace. For example,
        // an eTAIT_ACTIONBUTTON with eAdjustmentUndo ends with "SidePanelToolAidUndoButton".
        switch (itemInfo.m_eToolAidItemType)
        {
            case SiEToolAidItemType.eTAIT_HELPTEXT:
            this.templateName = "SidePanelToolAidTextStyle";
            break;
          case SiEToolAidItemType.eTAIT_RADIO_BUTTON:
            this.templateName = "SidePanelToolAidRadioButton";
            break;
          case SiEToolAidItemType.eTAIT_SWITCH:
            this.templateName = "SidePanelToolAidCheckBox";
            break;
          case SiEToolAidItemType.eTAIT_ACTIONBUTTON:
            this.templateName = "SidePanelToolAidButton";
            break;
          case SiEToolAidItemType.eTAIT_SLIDER:
            this.templateName = "SidePanelToolAidSliderStyle";
            break;
          case SiEToolAidItemType.eTAIT_HEADER:
            this.templateName = "SidePanelToolAidHeader";
            break;
          default:
            // Item types not listed throw.
            throw new ArgumentOutOfRangeException();
          case SiEToolAidItemType.eTAIT_Undefined:
            break;
        }

        // Functions not listed keep the template chosen from the type.
        switch (itemInfo.m_eToolAidFunction)
        {
          case SiEToolAidFunction.eAdjustmentCloseTool:
            this.templateName = "SidePanelToolAidCloseTool";
            break;
          case SiEToolAidFunction.eAdjustmentUndo:
          case SiEToolAidFunction.eAdjustmentRedo:
          case SiEToolAidFunction.eTTH_UNDO:
          case SiEToolAidFunction.eTTH_REDO:
            this.templateName = "SidePanelToolAidUndoButton";
            break;
          case SiEToolAidFunction.eAdjustmentReset:
          case SiEToolAidFunction.eTTH_RESET:
            this.templateName = "SidePanelToolAidResetButton";
            break;
          case SiEToolAidFunction.eAdjustmentZoomAutoOn:
            this.templateName = "SidePanelToolAidZoomAutoButton";
            break;
          case SiEToolAidFunction.eAdjustmentZoomFromTo:
            this.templateName = "SidePanelToolAidZoom2DirectionButton";
            break;
          case SiEToolAidFunction.eAdjustmentZoom2Out:
            this.templateName = "SidePanelToolAidZoom3DirectionButton";
            break;
          case SiEToolAidFunction.eTTH_MIRROR_MODE_1:
          case SiEToolAidFunction.eTTH_MIRROR_MODE_2:
          case SiEToolAidFunction.eTTH_ORIENTATION_1:
          case SiEToolAidFunction.eTTH_ORIENTATION_4:
            this.templateName = "SidePanelToolAidRadioHorizontal2Left";
            break;
          case SiEToolAidFunction.eTTH_MIRROR_MODE_3:
          case SiEToolAidFunction.eTTH_MIRROR_MODE_4:
          case SiEToolAidFunction.eTTH_ORIENTATION_2:
          case SiEToolAidFunction.eTTH_ORIENTATION_3:
            this.templateName = "SidePanelToolAidRadioHorizontal2Right";
            break;
        }

        // After this, templateName is no longer null, so later item info changes skip this whole
        // block and do not reload the template.
        this.LoadTemplate();

        if (itemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_HELPTEXT)
        {
          string state;
          // Help-text items accept only eAdjustmentHelpText; any other function throws
          // NotSupportedException.
          switch (itemInfo.m_eToolAidFunction)
          {
            case SiEToolAidFunction.eAdjustmentHelpText:
              state = "Information";
              break;
            default:
              throw new NotSupportedException();
          }

          // Set the corresponding visual state
          VisualStateManager.GoToState(base.IconPresenter, state, true);
        } 
      }


      // A null isSelected keeps the current selection; a value is copied to the field and to each
      // child control that exists.
      if (itemInfo.isSelected.HasValue)
      {
        this.isSelected = itemInfo.isSelected.Value;

        if (this.multiButton != null)
          this.multiButton.IsChecked = this.isSelected;

        if (this.toggleButton != null)
          this.toggleButton.IsChecked = isSelected;
      }

      if (this.multiButton != null)
        this.multiButton.IsRadioButton = this.SiEToolAidItemType == SiEToolAidItemType.eTAIT_RADIO_BUTTON;

      if (this.multiButton != null)
        this.multiButton.CanSlide = this.SiEToolAidItemType == SiEToolAidItemType.eTAIT_SLIDER;

      // Stored even without a multi-button, so that OnApplyTemplate can set up one found later.
      this.rangeInfo = itemInfo.m_rangeInfo;

      if (this.multiButton != null)
        this.multiButton.SetupSlideBar(itemInfo.m_rangeInfo);

        // The automation id carries the item type, for example
        // "SiCSidePanelToolAidButton_eTAIT_SLIDER".
        AutomationProperties.SetAutomationId(this, "SiCSidePanelToolAidButton_" + itemInfo.m_eToolAidItemType.ToString());
    }

    #endregion Method - Overrides

    #region event handler

    private static void MultiButtonPreviewToggle(object sender, FenraNo.SiCHandledEventArgs<bool> e)
    {
      // Marks every preview toggle raised by the multi-button as handled.
      e.Handled = true;
    }

    private void MultiButtonSliderValueChanged(object sender, SiSRangeInfoEventArgs e)
    {
      // Slider moves are reported only for slider items that have tool-aid info.
      if (DataObject.Get<SiEToolAidItemType>("ToolAidItemType") != SiEToolAidItemType.eTAIT_SLIDER)
      {
        return;
      }

      if (ItemInfo is SiSToolAidItemInfo == false)
      {
        return;
      }

      SiSMessageWFASelectionListData wfaData = new SiSMessageWFASelectionListData
      {
        selectionListKey = this.ListKey,
        selectionClickType = SiESelectionClickType.eSCT_SingleClick,
        m_ToolAidItemInfo = ItemInfo
      };

      // Because m_ToolAidItemInfo refers to the ItemInfo object, this also changes the item's own
      // range.
      wfaData.m_ToolAidItemInfo.m_rangeInfo = e.Info;

      // Slider changes are always sent as single clicks.
      SendResponse(wfaData);
    }

    #endregion event handler
  }
}
