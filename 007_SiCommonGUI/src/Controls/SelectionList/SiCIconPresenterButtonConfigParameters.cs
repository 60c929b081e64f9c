/*
 * Shows one configuration parameter in a selection list, either as a static icon with its
 * translated label and current value, or as a slider whose template is swapped in at run time.
 * OnItemInfoChanged drives everything: on an ADD action it restyles the inner IconPresenter, finds
 * the slider and subscribes to it, and on DELETE it unsubscribes. Slider moves post a
 * selection-list message carrying the new range. Icon clicks send a response only while no slider
 * is cached. The slider and its style are looked up lazily and then reused.
 */
using VelleVan;
using VelleVan.Consts;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCIconPresenterButtonConfigParameters : SiCIconPresenterButton
    {
        /// <summary>
        /// Stays null until ValidateSlider finds the slider and is never reset here, so once set it
        /// also turns off click responses in OnIconClicked.
        /// </summary>
        private SiCSlider _slider = null;
        /// <summary>
        /// Style that replaces the IconPresenter's template on ADD, cached after the first
        /// successful lookup.
        /// </summary>
        private Style newStyle;

        protected override string TemplateName
        {
            get
            {
                return "IconButtonTemplate";
            }
        }

        public SiSConfigParametersInfo ParameterInfo
        {
            get
            {
                return ItemInfo as SiSConfigParametersInfo;
            }
        }

        /// <summary>
        /// A failed search leaves _slider null, so later calls search again. The search only
        /// succeeds once the slider style's template has been applied to IconPresenter.
        /// </summary>
        private bool ValidateSlider()
        {
            if (_slider != null)
                return true;

            _slider = IconPresenter.Template.FindName("ICON_Slider", IconPresenter) as SiCSlider;
            if (_slider != null)
            {
                return true;
            }
            return false;
        }

        private bool ValidateSliderTemplate()
        {
            if (newStyle != null)
                return true;

            // TryFindResource returns null for a missing key, so a missing style just skips the
            // restyling on ADD.
            newStyle = TryFindResource("IconButtonSliderTemplate") as Style;
            if (newStyle != null)
            {
                return true;
            }
            return false;
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);
            SiSConfigParametersInfo itemInfo = newItemInfo as SiSConfigParametersInfo;
            SiSConfigParametersInfo oldItemInfo1 = oldItemInfo as SiSConfigParametersInfo;

            // Non-config items and TOOTH_NUMBER items get only the base handling.
            if (itemInfo == null || itemInfo.m_eParameters == SiEConfigParameters.TOOTH_NUMBER)
                return;
          
            // A defined action on the range info selects the slider path; otherwise the item is
            // shown as static text.
            if (itemInfo.m_rangeInfo.eMsgAction != SiEMessageAction.UNDEFINED)
            {

                switch (itemInfo.eMsgAction)
                {
                    case SiEMessageAction.ADD:
                        {
                            if (ValidateSliderTemplate())
                            {
                                // Clearing the local Template value lets the new Style's template
                                // take effect. Applying templates on both elements builds the
                                // visual tree, so the ValidateSlider call below can find
                                // ICON_Slider.
                                IconPresenter.ClearValue(TemplateProperty);
                                IconPresenter.Style = newStyle;
                                this.ApplyTemplate();
                                IconPresenter.ApplyTemplate();
                            }
                         
                            if (ValidateSlider())
                            {
                                // DELETE removes this same handler, so ADD and DELETE should come
                                // in pairs to avoid double notifications.
                                _slider.SliderValueChanged += SliderValue;
                            }
                            break;
                        }
                    case SiEMessageAction.DELETE:
                        {
                            if (ValidateSlider())
                            {
                                _slider.SliderValueChanged -= SliderValue;
                            }
                            break;
                        }
                }

                if (itemInfo.m_rangeInfo.IsValid() && _slider != null)
                {
                    _slider.SetupSlider(itemInfo.m_rangeInfo);

                    // The label is rebuilt on ADD or when the initial value differs from the old
                    // item's. For example, a translated name "Depth", initial value 5 and unit
                    // "mm" give "Depth\n [5] mm".
                    if (itemInfo.eMsgAction == SiEMessageAction.ADD || itemInfo.m_rangeInfo.m_dInitValue != oldItemInfo1.m_rangeInfo.m_dInitValue)
                    {
                        string templateId = itemInfo.m_eParameters.ToString();
                        if (itemInfo.m_rangeInfo.IsValid())
                        {
                            // The translation key is "IDS_" plus the enum member name of the
                            // parameter.
                            object text = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + templateId, "");
                            if (text != null)
                            {
                                SetText(text.ToString() + "\n [" + itemInfo.m_rangeInfo.m_dInitValue + "] " + GetUnit(itemInfo.m_rangeInfo));
                            }

                            SetIconName("ParameterTemp", "");
                        }
                    }
                    SetMinMaxTexts(itemInfo.m_rangeInfo);
                }
            }
            else
            {
                // This path shows the current value m_dValue instead of the initial value. An
                // invalid range falls back to an icon named after the parameter.
                string templateId = itemInfo.m_eParameters.ToString();
                if (itemInfo.m_rangeInfo.IsValid())
                {
                    object text = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_" + templateId, "");
                    if (text != null)
                    {
                        SetText(text.ToString() + "\n [" + itemInfo.m_rangeInfo.m_dValue.ToString() + "] " + GetUnit(itemInfo.m_rangeInfo));
                    }
                    SetIconName("ParameterTemp", "");
                }
                else
                {
                    SetIconName(templateId, "");
                }
            }
        }

        /// <summary>
        /// ParameterInfo is a reference, so writing m_rangeInfo here also updates this button's own
        /// item info before the message is posted.
        /// </summary>
        private void SliderValue(object sender, SiSRangeInfoEventArgs e)
        {
            SiSMessageWFASelectionListData selectionListData = new SiSMessageWFASelectionListData();
            selectionListData.m_ParameterInfo = ParameterInfo;
            selectionListData.m_ParameterInfo.m_rangeInfo = e.Info;
            selectionListData.selectionListKey = ListKey;
            new SiCAPIMessageWFASelectionListLevel2(selectionListData).Post();
        }

        /// <summary>
        /// The range's own unit wins unless SiSStringTemplates marks it as ignored; then the
        /// slider's unit is used, or an empty string if no slider is found.
        /// </summary>
        private string GetUnit(SiSRangeInfo info)
        {
            string unit = string.Empty;
            if (!SiSStringTemplates.IsIgnore(info.m_sUnit))
            {
                unit = info.m_sUnit;
            }
            else if(ValidateSlider())
            {
                unit = _slider.Unit;
            }

            return unit;
        }

        /// <summary>
        /// Labels are looked up by name in the presenter's current template, and any that are
        /// missing are skipped. The values use default ToString formatting.
        /// </summary>
        private void SetMinMaxTexts(SiSRangeInfo rangeInfo)
        {
            TextBlock minText = IconPresenter.Template.FindName("MinText", IconPresenter) as TextBlock;
            TextBlock maxText = IconPresenter.Template.FindName("MaxText", IconPresenter) as TextBlock;
            if (minText != null)
            {
                minText.Text = rangeInfo.m_dMinimum.ToString();
            }
            if (maxText != null)
            {
                maxText.Text = rangeInfo.m_dMaximum.ToString();
            }
        }

        /// <summary>
        /// With a slider present, changes are reported only through SliderValue.
        /// </summary>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            if (_slider == null)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.selectionListKey = ListKey;
                data.selectionClickType = clickType;
                data.m_ParameterInfo = ParameterInfo;
                SendResponse(data);
            }
        }

        /// <summary>
        /// Matches on parameter and on group ID compared case-insensitively, so "G1" and "g1" are
        /// the same item.
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSConfigParametersInfo parInfo = info as SiSConfigParametersInfo;
            return parInfo != null && ParameterInfo.m_eParameters == parInfo.m_eParameters && string.Compare(ParameterInfo.m_sGroupID, parInfo.m_sGroupID, true) == 0;
        }

        protected override object GetAutomationIdentification()
        {
            // Null when the item info is not a config-parameter item.
            return ParameterInfo?.m_eParameters;
        }
    }
}
