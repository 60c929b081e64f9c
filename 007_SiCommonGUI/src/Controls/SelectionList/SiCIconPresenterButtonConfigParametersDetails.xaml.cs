/*
 * Shows one configuration parameter as a selection-list icon button. When the item info changes,
 * the button refreshes its view model and picks a formatting routine by control type and parameter
 * kind. That routine fills ThumbValue and Range, which raise PropertyChanged so template bindings
 * update. The button then loads its template the first time a non-default parameter arrives, sets
 * a flash visual state, and copies description and help text back onto the info. A click sends the
 * same info object back in a response message, after stopping range manipulation and clearing the
 * selection.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonConfigParametersDetails : SiCIconPresenterButton, INotifyPropertyChanged
    {
        #region Data binding to presenter template
        /// <summary>
        /// Stays null, and so does TemplateName, until the first item info whose parameter is not
        /// SiDefault arrives; after that it is never changed.
        /// </summary>
        string _templateName;

        /// <summary>
        /// Returns selection list button template (undefined at this class)
        /// </summary>
        protected override string TemplateName
        {
            get { return _templateName; }
        }

        /// <summary>
        /// Created once in the constructor and also used as DataContext; each item info change
        /// updates it, and its Description and HelpText are then read back.
        /// </summary>
        SiCConfigParametersInfoViewModel _configParamsVM;

        /// <summary>
        /// Returns VM.Data class containing icon and description data
        /// </summary>
        public SiCConfigParametersInfoViewModel DataObject
        {
            get { return _configParamsVM; }
        }
        #endregion

        #region Binding data

        /// <summary>
        /// These three keep their last values between SetRangeInfo calls. A new range with an
        /// ignored unit or a NaN bound therefore reuses the unit or bound from the previous call.
        /// </summary>
        string _unit = string.Empty;
        string _min = string.Empty;
        string _max = string.Empty;
        /// <summary>
        /// Unlike the other display fields, this starts as null, not as an empty string.
        /// </summary>
        string range;
        string thumbValue = string.Empty;

        #endregion

        /// <summary>
        /// Maps the truncated anterior morphology value to a localization key; only keys 0 to 5
        /// exist.
        /// </summary>
        readonly static Dictionary<int, string> AnteriorBiogenericDictionaryKeys = new Dictionary<int, string>()
        {
            { 0, "IDS_AnteriorMorphologieYouth" },
            { 1, "IDS_AnteriorMorphologieAdult" },
            { 2, "IDS_AnteriorMorphologieLepto" },
            { 3, "IDS_AnteriorMorphologieAthlet" },
            { 4, "IDS_AnteriorMorphologiePykno" },
            { 5, "IDS_AnteriorMorphologieAsia" }
        };

        /// <summary>
        /// Indexed by the number of whole quarter steps the heating value lies above the minimum,
        /// so keys run from 0 (very low) to 4 (very high).
        /// </summary>
        readonly static Dictionary<int, string> HeatingParameterDictionaryKey = new Dictionary<int, string>()
        {
            { 0, "IDS_eCP_Heater_VeryLow" },
            { 1, "IDS_eCP_Heater_Low" },
            { 2, "IDS_eCP_Heater_Medium" },
            { 3, "IDS_eCP_Heater_High" },
            { 4, "IDS_eCP_Heater_VeryHigh" }
        };

        readonly static Dictionary<int, string> PosteriorBiogenericDictionaryKey = new Dictionary<int, string>()
        {
            { 0, "IDS_PosteriorMorphologieYouth" },
            { 1, "IDS_PosteriorMorphologieAdult" },
            { 2, "IDS_PosteriorMorphologieAsia" }
        };

        /// <summary>
        /// Keys start at 1, so a robustness value of 0 has no entry here.
        /// </summary>
        readonly static Dictionary<int, string> NestingRobustnessDictionaryKey = new Dictionary<int, string>()
        {
            { 1, "IDS_NestingRobustnessMinimum" },
            { 2, "IDS_NestingRobustnessStandard" },
            { 3, "IDS_NestingRobustnessMaximum" }
        };

        #region Instance management

        /// <summary>
        /// Constructor of button for configuration parameter information
        /// </summary>
        public SiCIconPresenterButtonConfigParametersDetails()
        {
            _configParamsVM = new SiCConfigParametersInfoViewModel();
            // Bindings that rely on DataContext resolve against the view model, not against this
            // control.
            DataContext = _configParamsVM;
        }

        #endregion

        #region Data binding for ConfigParameters.xmal Presentation template
        public SiSConfigParametersInfo ParameterInfo
        {
            get
            {
                // Direct cast: a null ItemInfo gives null, and an info of another type throws
                // InvalidCastException.
                return (SiSConfigParametersInfo)ItemInfo;
            }
        }

        public string ThumbValue
        {
            get => thumbValue;
            set
            {
                thumbValue = value;
                // The field is stored before the event is raised, so handlers read the new value.
                InvokePropertyChanged(new PropertyChangedEventArgs(nameof(ThumbValue)));
            }
        }

        public string Range
        {
            get => range;
            set
            {
                range = value;
                InvokePropertyChanged(new PropertyChangedEventArgs(nameof(Range)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void InvokePropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, args);
        }
        #endregion

        #region Implement data binding to icon presenter

        /// <summary>
        /// Invoked when the information object represented with icon button changes.
        /// </summary>
        /// <param name="newItemInfo">New item information or null reference.</param>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            // The base handler runs first. With null new info the method returns early and leaves
            // ThumbValue, Range and the template as they were.
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);
            if (newItemInfo == null)
            {
                return;
            }

            SiSConfigParametersInfo _configParameterInfo = newItemInfo as SiSConfigParametersInfo;

            _configParamsVM.Update(_configParameterInfo, true);

            // List items are shown as yes/no. Value parameters are shown as a heating level, a
            // nesting level or a numeric range. Combo parameters depend on their selection state.
            switch (_configParameterInfo.m_eControlType)
            {
                case SiEParameterControlType.eListItem:
                    SetCheckInfo(_configParameterInfo.m_checkedInfo);
                    break;
                case SiEParameterControlType.eValue:
                    if (_configParameterInfo.m_eParameters.Equals(SiEConfigParameters.SiESoftwareParameterSpacePatientsHeatingParameter))
                    {
                        SetHeatingParameterPreselectionValues(_configParameterInfo);
                    }
                    else if(_configParameterInfo.m_eParameters.Equals(SiEConfigParameters.SiENestingRobustness))
                    {
                        SetNestingRobustnessValues(_configParameterInfo);
                    }
                    else
                    {
                        SetRangeInfo(_configParameterInfo.m_rangeInfo);
                    }
                    break;
                case SiEParameterControlType.eCombo:
                    // A combo with no selection state leaves ThumbValue and Range unchanged.
                    // Morphology combos are handled before the selected/unselected split, so they
                    // are never shown as a plain range or yes/no.
                    if (_configParameterInfo.m_checkedInfo.isSelected != null)
                    {
                        if (_configParameterInfo.m_eParameters.Equals(SiEConfigParameters.SiEAnteriorMorphology) || _configParameterInfo.m_eParameters.Equals(SiEConfigParameters.SiEPosteriorMorphology))
                        {
                            SetBiogenericPreselectionValues(_configParameterInfo);
                        }
                        else if (_configParameterInfo.m_checkedInfo.isSelected.Value)
                        {
                            SetRangeInfo(_configParameterInfo.m_rangeInfo);
                        }
                        else
                        {
                            SetCheckInfo(_configParameterInfo.m_checkedInfo);
                        }
                    }
                    break;
                default:
                    break;
            }

            // The template is loaded at most once per button; later infos with other parameters
            // keep the first template.
            if (_templateName == null && _configParameterInfo.m_eParameters != SiEConfigParameters.SiDefault)
            {
                _templateName = "SiRConfigParameterButton";
                LoadTemplate();
            }

            // eDefault leaves the current visual state, as does any value not listed in the switch
            // below.
            if (_configParameterInfo.m_eParameterVisualValue != SiEParameterVisualValue.eDefault)
            {
                switch (_configParameterInfo.m_eParameterVisualValue)
                {
                    case SiEParameterVisualValue.eNoFlash:
                        VisualStateManager.GoToState(IconPresenter, "NoFlash", true);
                        break;
                    case SiEParameterVisualValue.eNotifyFlash:
                        VisualStateManager.GoToState(IconPresenter, "NotifyFlash", true);
                        break;
                    case SiEParameterVisualValue.eWarningFlash:
                        VisualStateManager.GoToState(IconPresenter, "WarningFlash", true);
                        break;
                    default:
                        break;
                }
            }

            // Runs after Update, so the info object passed in carries the view model's texts for
            // anyone else holding it.
            _configParameterInfo.m_sDescription = DataObject.Description;
            _configParameterInfo.m_sHelpText = DataObject.HelpText;

            // The id joins the class name and the parameter enum name, for example
            // "SiCIconPresenterButtonConfigParametersDetails_SiENestingRobustness".
            AutomationProperties.SetAutomationId(this, GetType().Name + "_" + _configParameterInfo.m_eParameters.ToString());
        }

        /// <summary>
        /// Set UI value according to range information
        /// </summary>
        /// <param name="rangeInfo">Range information</param>
        void SetRangeInfo(SiSRangeInfo rangeInfo)
        {
            // A null range leaves every display value unchanged.
            if (rangeInfo != null)
            {
                // With precision 2 the format is "{0:F2}", so 3.14159 shows as "3.14". When
                // precision is ignored, default number formatting is used. The same format is
                // applied to value, minimum and maximum.
                string format = rangeInfo.IsPrecisionIgnore() ? "{0}" : "{0:F" + rangeInfo.m_iPrecision + "}";

                ThumbValue = string.Format(format, rangeInfo.m_dValue);

                if (!SiSStringTemplates.IsIgnore(rangeInfo.m_sUnit))
                {
                    _unit = rangeInfo.m_sUnit;
                }
                if (!Double.IsNaN(rangeInfo.m_dMinimum))
                {
                    _min = string.Format(format, rangeInfo.m_dMinimum);
                }
                if (!Double.IsNaN(rangeInfo.m_dMaximum))
                {
                    _max = string.Format(format, rangeInfo.m_dMaximum);
                }
                // For example, min 10, max 50 and unit "mm" give "10 mm - 50 mm". With no unit
                // yet, the spaces around the empty unit remain.
                Range = _min + " " + _unit + " - " + _max + " " + _unit;
            }
        }

        /// <summary>
        /// Set UI value according to checked information
        /// </summary>
        /// <param name="info">Checked information</param>
        void SetCheckInfo(SiSItemInfoBase info)
        {
            // A null selection state leaves both values unchanged.
            if (info.isSelected != null)
            {
                ThumbValue = info.isSelected.Value ? SiCLanguageManager.TranslateString("IDS_ConfigYes", "") : SiCLanguageManager.TranslateString("IDS_ConfigNo", "");
                Range = SiCLanguageManager.TranslateString("IDS_ConfigYesNo", "");
            }
        }

        /// <summary>
        /// Set Thumbvalue and Range for Heating Parameter preselection
        /// </summary>
        /// <param name="info">ConfigParameterInfo</param>
        void SetHeatingParameterPreselectionValues(SiSConfigParametersInfo info)
        {
            // The selection state only gates the update; the level itself comes from the range
            // info.
            if (info.m_checkedInfo.isSelected != null)
            {
                // Cleared so only the level name in Range is displayed.
                ThumbValue = string.Empty;

                // With min 0, max 100 and value 60, (60-0)/(100-0)/0.25 = 2.4, which truncates to
                // key 2 (medium). Value 100 gives 4 (very high).
                double quarterSteps = (info.m_rangeInfo.m_dValue - info.m_rangeInfo.m_dMinimum) / (info.m_rangeInfo.m_dMaximum - info.m_rangeInfo.m_dMinimum) / 0.25;
                // A value of exactly 0 is forced to key 0, whatever the minimum is.
                int key = info.m_rangeInfo.m_dValue == 0 ? 0 : (int)quarterSteps;

                HeatingParameterDictionaryKey.TryGetValue(key, out string heatingParameter);
                string unit = SiCLanguageManager.TranslateString(heatingParameter, "");

                Range = unit;
            }
        }

        /// <summary>
        /// Set ThumbValue and Range for Anterior and Posterior Biogeneric value
        /// </summary>
        void SetBiogenericPreselectionValues(SiSConfigParametersInfo info)
        {
            // With no selection state nothing changes. When the parameter is selected, Range gets
            // the morphology name; when it is not selected, Range is cleared.
            if (info.m_checkedInfo.isSelected != null)
            {
                ThumbValue = info.m_checkedInfo.isSelected.Value ? SiCLanguageManager.TranslateString("IDS_ConfigYes", "") : SiCLanguageManager.TranslateString("IDS_ConfigNo", "");
                if (info.m_checkedInfo.isSelected.Value)
                {
                    if (info.m_eParameters.Equals(SiEConfigParameters.SiEPosteriorMorphology))
                    {
                        // The range value is truncated to an int before lookup, so 1.9 selects key
                        // 1 (adult).
                        PosteriorBiogenericDictionaryKey.TryGetValue((int)info.m_rangeInfo.m_dValue, out string bioGeneric);
                        string unit = SiCLanguageManager.TranslateString(bioGeneric, "");
                        Range = unit;
                    }
                    else if (info.m_eParameters.Equals(SiEConfigParameters.SiEAnteriorMorphology))
                    {
                        AnteriorBiogenericDictionaryKeys.TryGetValue((int)info.m_rangeInfo.m_dValue, out string bioGeneric);
                        string unit = SiCLanguageManager.TranslateString(bioGeneric, "");
                        Range = unit;
                    }
                }
                else {
                    Range = String.Empty;
                }
            }
        }

        /// <summary>
        /// Set  Range Nesting Robustness
        /// </summary>
        void SetNestingRobustnessValues(SiSConfigParametersInfo info)
        {
            if (info.m_eParameters.Equals(SiEConfigParameters.SiENestingRobustness))
            {
                // The range value is truncated before lookup; for example, 2 selects the standard
                // robustness key.
                NestingRobustnessDictionaryKey.TryGetValue((int)info.m_rangeInfo.m_dValue, out string robustness);
                string unit = SiCLanguageManager.TranslateString(robustness, "");
                Range = unit;
            }
        }

        /// <summary>
        /// Invoked when user left clicks button.
        /// </summary>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            // The message carries the list key, the click type and the button's own parameter
            // info, which the receiver identifies by these fields.
            SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData();
            message.selectionListKey = ListKey;
            message.selectionClickType = clickType;
            // SiSConfigParametersInfo is a reference type (it is used with "as"), so the two
            // changes below also alter the info this button holds.
            message.m_ParameterInfo = ParameterInfo;
            message.m_ParameterInfo.m_rangeInfo.m_eRangeManipulation = SiERangeManipulation.eStop;
            // Clearing the selection state here means later SetCheckInfo or combo formatting of
            // this same object skips its updates until a new state is set.
            message.m_ParameterInfo.m_checkedInfo.isSelected = null;
            SendResponse(message);
        }

        /// <summary>
        /// Test if information reference info is same?
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            // Matches only on parameter enum and group ID, compared case-insensitively, so two
            // infos with different values but the same parameter and group count as the same item.
            SiSConfigParametersInfo configParametersInfo = info as SiSConfigParametersInfo;
            return configParametersInfo != null &&
                ParameterInfo.m_eParameters == configParametersInfo.m_eParameters &&
                String.Compare(ParameterInfo.m_sGroupID, configParametersInfo.m_sGroupID, true) == 0;
        }

        protected override object GetAutomationIdentification()
        {
            // Returns null when no item info has been assigned yet; otherwise the boxed parameter
            // enum.
            return ParameterInfo?.m_eParameters;
        }

        #endregion
    }
}
