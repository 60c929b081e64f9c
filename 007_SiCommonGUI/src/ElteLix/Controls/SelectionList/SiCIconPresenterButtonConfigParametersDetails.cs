/*
 * A selection-list button that displays one configuration parameter. Each time its item info
 * changes, it picks a display path from the control type and the parameter kind. It then fills the
 * bound ThumbValue and Range strings, either as numbers formatted to the item's precision or as
 * translated labels looked up in the static key tables. The view model created in the constructor
 * serves as the DataContext and is updated before anything else, and its Description and HelpText
 * are then copied back onto the item. The template is loaded at most once, and a click sends the
 * current item back as a selection-list message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Media.Effects;
using VelleVan.Consts;
using SiCommonGUI.Controls.Icons;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using SiCommonGUI.Controls.SelectionList;

namespace ElteLix.Controls.SelectionList
{
  internal class SiCIconPresenterButtonConfigParametersDetails : SiCIconPresenterButton, INotifyPropertyChanged
  {
    /// <summary>
    /// Translation keys chosen by the integer part of the range value; a value outside 0–5 finds no
    /// entry, so TryGetValue leaves the key null before translation.
    /// </summary>
    private static readonly Dictionary<int, String> AnteriorBiogenericDictionaryKeys = new Dictionary<int, string>()
    {
        { 0, "IDS_AnteriorMorphologieYouth" },
        { 1, "IDS_AnteriorMorphologieAdult" },
        { 2, "IDS_AnteriorMorphologieLepto" },
        { 3, "IDS_AnteriorMorphologieAthlet" },
        { 4, "IDS_AnteriorMorphologiePykno" },
        { 5, "IDS_AnteriorMorphologieAsia" }
    };
    /// <summary>
    /// Heating labels are indexed by which quarter of the min–max span the value falls in, so keys
    /// 0–3 cover the quarters and 4 is reached only at the maximum.
    /// </summary>
    private static readonly Dictionary<int, String> HeatingParameterDictionaryKey = new Dictionary<int, string>()
    {
        { 0, "IDS_eCP_Heater_VeryLow" },
        { 1, "IDS_eCP_Heater_Low" },
        { 2, "IDS_eCP_Heater_Medium" },
        { 3, "IDS_eCP_Heater_High" },
        { 4, "IDS_eCP_Heater_VeryHigh" }
    };
    /// <summary>
    /// Only 0–2 are mapped, so the posterior list is shorter than the anterior one.
    /// </summary>
    private static readonly Dictionary<int, String> PosteriorBiogenericDictionaryKey = new Dictionary<int, string>()
    {
        { 0, "IDS_PosteriorMorphologieYouth" },
        { 1, "IDS_PosteriorMorphologieAdult" },
        { 2, "IDS_PosteriorMorphologieAsia" }
    };
    /// <summary>
    /// Keys start at 1, so a range value of 0 finds no label.
    /// </summary>
    private static readonly Dictionary<int, String> NestingRobustnessDictionaryKey = new Dictionary<int, string>()
    {
        { 1, "IDS_NestingRobustnessMinimum" },
        { 2, "IDS_NestingRobustnessStandard" },
        { 3, "IDS_NestingRobustnessMaximum" }
    };
    #region FIELDS

    private String _templateName;
    private SiCConfigParametersInfoViewModel _configParamsVM;
    /// <summary>
    /// Unit, min and max text persist between updates, so a later range with a NaN limit or an
    /// ignored unit keeps the text from the previous item.
    /// </summary>
    private String _unit = string.Empty;
    private String _min = string.Empty;
    private String _max = string.Empty;
    /// <summary>
    /// Starts as null, unlike the other strings, until an update assigns it.
    /// </summary>
    private String range;
    private String thumbValue = string.Empty;

    #endregion
    #region PROPERTIES

    protected override string TemplateName
    {
      get { return this._templateName; }
    }

    public SiCConfigParametersInfoViewModel DataObject
    {
      get { return this._configParamsVM; }
    }

    #endregion
    public SiCIconPresenterButtonConfigParametersDetails()
      : base()
    {
      this._configParamsVM = new SiCConfigParametersInfoViewModel();
      // Bindings in the template read the view model, while ThumbValue and Range reach them
      // through this control's PropertyChanged.
      this.DataContext = this._configParamsVM;
    }


    public SiSConfigParametersInfo ParameterInfo { get { return (SiSConfigParametersInfo)ItemInfo; } }

    public String ThumbValue
    {
      get { return this.thumbValue; }
      set
      {
        this.thumbValue = value;
        // Raised on every set, even when the value is unchanged.
        this.InvokePropertyChanged(new PropertyChangedEventArgs("ThumbValue"));
      }
    }

    public String Range
    {
      get { return this.range; }
      set
      {
        this.range = value;
        this.InvokePropertyChanged(new PropertyChangedEventArgs("Range"));
      }
    }

    protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
    {
      base.OnItemInfoChanged(oldItemInfo, newItemInfo);

      // With no new item, the display keeps its last values.
      if (newItemInfo == null)
        return;

      // Assumes the item is a SiSConfigParametersInfo, since its fields are read below without a
      // further check.
      SiSConfigParametersInfo info = newItemInfo as SiSConfigParametersInfo;
      this._configParamsVM.Update(info, true);
      // Control types not listed here leave ThumbValue and Range as they were.
      switch (info.m_eControlType)
      {
        case SiEParameterControlType.Check:
          this.SetCheckInfo(info.m_checkedInfo);
          break;
        case SiEParameterControlType.Range:
          // Heating and nesting parameters show a translated label in place of the numeric range.
          if (info.m_eParameters.Equals(SiEConfigParameters.HeatingParameterPreselection))
            this.SetHeatingParameterPreselectionValues(info);
          else if (info.m_eParameters.Equals(SiEConfigParameters.NestingRobustness))
            this.SetNestingRobustnessValues(info);
          else
            this.SetRangeInfo(info.m_rangeInfo);
          break;
        case SiEParameterControlType.CheckRange:
          // A null check state changes nothing. Biogenic parameters always take their own path,
          // and the others show the range when checked or Yes/No when unchecked.
          if (info.m_checkedInfo.isSelected.HasValue)
          {
            if (info.m_eParameters.Equals(SiEConfigParameters.AnteriorBiogenericPreselection) || info.m_eParameters.Equals(SiEConfigParameters.PosteriorBiogenericPreselection))
            {
              this.SetBiogenericPreselectionValues(info);
            }
            else if (info.m_checkedInfo.isSelected.Value)
              this.SetRangeInfo(info.m_rangeInfo);
            else
              this.SetCheckInfo(info.m_checkedInfo);
          }
          break;
      }

      // The template name is set only while null, so LoadTemplate runs once, on the first item
      // whose parameter is not None.
      if (this._templateName == null && info.m_eParameters != SiEConfigParameters.None)
      {
        this._templateName = "SiRConfigParameterButton";
        this.LoadTemplate();
      }

      if (info.m_eParameterVisualValue != SiEParameterVisualValue.None)
      {
        // Any visual value not listed keeps the current flash state.
        switch (info.m_eParameterVisualValue)
        {
          case SiEParameterVisualValue.Notify:
            VisualStateManager.GoToState(this.IconPresenter, "NotifyFlash", true);
            break;
          case SiEParameterVisualValue.Default:
            VisualStateManager.GoToState(this.IconPresenter, "NoFlash", true);
            break;
          case SiEParameterVisualValue.Warning:
            VisualStateManager.GoToState(this.IconPresenter, "WarningFlash", true);
            break;
        }
      }

      // Copied after Update so the item carries the texts the view model produced for it.
      info.m_sDescription = this.DataObject.Description;
      info.m_sHelpText = this.DataObject.HelpText;
      // For example, a NestingRobustness item gets the id
      // "SiCIconPresenterButtonConfigParametersDetails_NestingRobustness".
      AutomationProperties.SetAutomationId(this, this.GetType().Name + "_" + info.m_eParameters.ToString());
    }

    private void SetRangeInfo(SiSRangeInfo rangeInfo)
    {
      if (rangeInfo != null)
      {
        // The doubled braces escape to literal ones, so a precision of 2 yields "{0:F2}" and the
        // value 3.14159 shows as "3.14".
        string formatString = rangeInfo.IsPrecisionIgnore() ? "{0}" : String.Format("{{0:F{0}}}", rangeInfo.m_iPrecision);
        this.ThumbValue = String.Format(formatString, rangeInfo.m_dValue);
        if (!rangeInfo.m_sUnit.IsIgnore())
          this._unit = rangeInfo.m_sUnit;

        if (!Double.IsNaN(rangeInfo.m_dMinimum))
          this._min = string.Format(formatString, rangeInfo.m_dMinimum);

        if (!Double.IsNaN(rangeInfo.m_dMaximum))
          this._max = string.Format(formatString, rangeInfo.m_dMaximum);

        // For min 10, max 50 and unit "mm" this gives "10 mm - 50 mm".
        this.Range = _min + " " + _unit + " - " + _max + " " + _unit;
      }
    }

    private void SetCheckInfo(SiSItemInfoBase info)
    {
      if (info.isSelected.HasValue)
      {
        // The range text is the translated Yes/No choice, not numeric limits.
        this.ThumbValue = info.isSelected.Value ? SiCLanguageManager.TranslateString("IDS_ConfigYes") : SiCLanguageManager.TranslateString("IDS_ConfigNo");
        this.Range = SiCLanguageManager.TranslateString("IDS_ConfigYesNo");
      }
    }

    private void SetHeatingParameterPreselectionValues(SiSConfigParametersInfo info)
    {
      if (info.m_checkedInfo.isSelected.HasValue)
      {
        // Only the translated level is shown, so the thumb text is cleared.
        this.ThumbValue = string.Empty;

        string i18NKey;
        // Normalises the value into 0–1 and divides by 0.25. With min 0, max 100 and value 60 this
        // gives 0.6 / 0.25 = 2.4, which truncates to key 2 (Medium). A value equal to the maximum
        // gives 4 (VeryHigh).
        var valueForInterval_0_0_25 = ((info.m_rangeInfo.m_dValue - info.m_rangeInfo.m_dMinimum) / (info.m_rangeInfo.m_dMaximum - info.m_rangeInfo.m_dMinimum))
                                      / 0.25;
        // Zero is mapped straight to key 0, and the int cast truncates any other result.
        var dictionaryKey = (info.m_rangeInfo.m_dValue == 0) ? 0 : (int)valueForInterval_0_0_25;
        HeatingParameterDictionaryKey.TryGetValue(dictionaryKey, out i18NKey);
        var translatedInterval = SiCLanguageManager.TranslateString(i18NKey);

        this.Range = translatedInterval;
      }
    }

    private void SetBiogenericPreselectionValues(SiSConfigParametersInfo info)
    {
      if (info.m_checkedInfo.isSelected.HasValue)
      {
        // Shows the checked state as Yes/No, while Range carries the selected type name.
        this.ThumbValue = info.m_checkedInfo.isSelected.Value ? SiCLanguageManager.TranslateString("IDS_ConfigYes") : SiCLanguageManager.TranslateString("IDS_ConfigNo");

        if (info.m_checkedInfo.isSelected.Value)
        {
          if (info.m_eParameters.Equals(SiEConfigParameters.PosteriorBiogenericPreselection))
          {
            string i18NKey;
            // The range value is truncated, so 1.0 selects the adult label.
            PosteriorBiogenericDictionaryKey.TryGetValue((int)info.m_rangeInfo.m_dValue, out i18NKey);
            var translatedSelectedType = SiCLanguageManager.TranslateString(i18NKey);
            this.Range = translatedSelectedType;
          }
          else if (info.m_eParameters.Equals(SiEConfigParameters.AnteriorBiogenericPreselection))
          {
            string i18NKey;
            AnteriorBiogenericDictionaryKeys.TryGetValue((int)info.m_rangeInfo.m_dValue, out i18NKey);
            var translatedSelectedType = SiCLanguageManager.TranslateString(i18NKey);
            this.Range = translatedSelectedType;
          }
        }
        else
        {
          // When unchecked, no type is shown.
          this.Range = string.Empty;
        }
      }
    }

    private void SetNestingRobustnessValues(SiSConfigParametersInfo info)
    {
      if (info.m_eParameters.Equals(SiEConfigParameters.NestingRobustness))
      {
        string i18NKey;
        // A value of 1–3 maps to Minimum, Standard or Maximum.
        NestingRobustnessDictionaryKey.TryGetValue((int)info.m_rangeInfo.m_dValue, out i18NKey);
        var translatedSelectedType = SiCLanguageManager.TranslateString(i18NKey);
        this.Range = translatedSelectedType;
      }
    }

    protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
    {
      var messageData = new SiSMessageWFASelectionListData
      {
        selectionListKey = this.ListKey,
        selectionClickType = clickType,
        m_ParameterInfo = this.ParameterInfo
      };

      // The outgoing item has its range manipulation set to Error and its check state cleared
      // before sending.
      messageData.m_ParameterInfo.m_rangeInfo.m_eRangeManipulation = SiERangeManipulation.Error;
      messageData.m_ParameterInfo.m_checkedInfo.isSelected = null;

      this.SendResponse(messageData);
    }

    public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
    {
      SiSConfigParametersInfo configParams = info as SiSConfigParametersInfo;

      // Items match on the parameter enum and a case-insensitive group ID; a null item or another
      // info type never matches.
      return
        configParams != null
        &&
        this.ParameterInfo.m_eParameters == configParams.m_eParameters
        &&
        string.Compare(this.ParameterInfo.m_sGroupID, configParams.m_sGroupID, true) == 0;
    }

    protected override object GetAutomationIdentification()
    {
      if (this.ParameterInfo != null)
      {
        // The enum value is returned boxed, or null when no item has been assigned.
        return ParameterInfo.m_eParameters;
      }

      return null;
    }

    #region INotifyPropertyChanged implementation

    public event PropertyChangedEventHandler PropertyChanged;

    public void InvokePropertyChanged(PropertyChangedEventArgs args)
    {
      // The local copy means a handler removed between the null check and the call cannot cause a
      // null invocation.
      PropertyChangedEventHandler temp = this.PropertyChanged;

      if (temp != null)
      {
        temp(this, args);
      }
    }

    #endregion
  }
}
