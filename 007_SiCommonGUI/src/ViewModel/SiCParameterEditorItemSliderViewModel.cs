using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Collection;
using FenraNo.Collections;
using FenraNo.CustomControls;
using SiESliderState = FenraNo.SiESliderState; // FenraNo.CustomControls has an enum of this name too
using System;
using System.Collections.Specialized;
using System.Windows;
namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// ViewModel for the SiCParameterEditorItemSlider control.
    /// </summary>
    public class SiCParameterEditorItemSliderViewModel : SiCParameterEditorItemViewModel
    {
        /// <summary>
        /// Collection for slider items
        /// </summary>
        SiCObservableCollection<SiCParameterEditorItemSliderItemViewModel> _itemsVM;

        /// <summary>
        /// Returns the slider items to be bound by the view
        /// </summary>
        public SiCTypedCollectionViewSource<SiISlider> Items { get; private set; }

        string _unit = string.Empty;
        /// <summary>
        /// Unit description
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
                // SliderText is derived from Unit, so its change is raised too.
                OnPropertyChanged("SliderText");
            }
        }

        /// <summary>
        /// Combine Header and Unit for SliderText
        /// </summary>
        public string SliderText
        {
            get
            {
                // A null Header gives an empty text. A qualitative scale never shows the unit.
                // Example: Header "Speed" with Unit "mm/s" gives "Speed (mm/s)". An empty Unit
                // still adds the parentheses.
                if (Header != null)
                {
                    var text = Header;
                    if (!IsQualitative)
                    {
                        if (Unit != null)
                        {
                            text = text + " (" + Unit + ")";
                        }
                    }
                    return text;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Property indicating that the value of parameter has qualitative range (+++, ++, +)
        /// </summary>
        bool _isQualitative = false;
        public bool IsQualitative
        {
            get { return _isQualitative; }
            set
            {
                _isQualitative = value;
                OnPropertyChanged("IsQualitative");
                // SliderText hides the unit for qualitative values, so it is raised again here.
                OnPropertyChanged("SliderText");
            }
        }
        #region Ctors

        /// <summary>
        /// Overloaded Constructor
        /// </summary>
        public SiCParameterEditorItemSliderViewModel() :
            this(null)
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="originalValue"></param>
        public SiCParameterEditorItemSliderViewModel(SiSConfigParametersInfo originalValue) :
            base(originalValue)
        {
            // Identify if ControlType is qualitative
            IsQualitative = (originalValue != null && originalValue.m_eControlType == SiEParameterControlType.Qualitative);

            // Instantiate slider items
            Items = new SiCTypedCollectionViewSource<SiISlider>(_itemsVM);

            // If we have one item, bind the unit content
            if (_itemsVM.Count == 1)
            {
                // _itemsVM is assigned only in OnOriginalValueChanged, so this relies on it
                // existing by now.
                Unit = _itemsVM[0].Unit;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the focus switch for the first slider item's text,
        /// which merely toggles the bool value rather than set it explicitly
        /// (otherwise the binding would not get triggered and no BindingTransition would be applied).
        /// </summary>
        public void SetTextFocus()
        {
            // The switch is not set while the text already has keyboard focus.
            if (!IsTextKeyboardFocused() &&
                _itemsVM != null &&
                _itemsVM.Count > 0)
            {
                _itemsVM[0].SetTextFocusSwitch = true;
            }
        }

        /// <summary>
        /// Sets the focus switch for the slider item,
        /// which merely toggles the bool value rather than set it explicitly
        /// (otherwise the binding would not get triggered and no BindingTransition would be applied).
        /// </summary>
        public void SetSliderFocus()
        {
            if (_itemsVM != null && _itemsVM.Count > 0)
            {
                _itemsVM[0].SetFocusSwitch = true;
            }
        }

        /// <summary>
        /// Query if the keyboard is focused on the StringEditorText.
        /// </summary>
        public bool IsTextKeyboardFocused()
        {
            bool isKeyboardFocused = false;
            if (_itemsVM != null && _itemsVM.Count > 0)
            {
                isKeyboardFocused = _itemsVM[0].IsTextKeyboardFocused;
            }
            return isKeyboardFocused;
        }

        /// <summary>
        /// Query if the keyboard is focused on the StringEditor.
        /// </summary>
        public bool IsKeyboardFocused()
        {
            bool isKeyboardFocused = false;
            if (_itemsVM != null && _itemsVM.Count > 0)
            {
                isKeyboardFocused = _itemsVM[0].IsKeyboardFocused;
            }
            return isKeyboardFocused;
        }

        /// <summary>
        /// Return the current item collection.
        /// </summary>
        public SiCObservableCollection<SiCParameterEditorItemSliderItemViewModel> GetCurrentItemCollection()
        {
            return _itemsVM;
        }

        /// <summary>
        /// Retrieve the vertical alignement of the status banner.
        /// </summary>
        /// <returns></returns>
        protected override VerticalAlignment GetBannerVerticalAlignment()
        {
            return VerticalAlignment.Center;
        }

        /// <summary>
        /// Retrieve the vertical alignement of the texteditor selection.
        /// </summary>
        /// <returns></returns>
        protected override VerticalAlignment GetSelectionVerticalAlignment()
        {
            return VerticalAlignment.Stretch;
        }

        /// <summary>
        /// Retrieve the height of the texteditor selection.
        /// </summary>
        /// <returns></returns>
        protected override double GetSelectionHeight()
        {
            // NaN leaves the height to WPF layout, as for Auto.
            return double.NaN;
        }

        /// <summary>
        /// Handle new configuration item's value.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnOriginalValueChanged(SiSConfigParametersInfo oldValue, SiSConfigParametersInfo newValue)
        {
            // The collection and its handler are set up on first use, before any item is added, so
            // ItemsVM_CollectionChanged sees the first Add and sets IsFirst, IsLast and Unit.
            if (_itemsVM == null)
            {
                _itemsVM = new SiCObservableCollection<SiCParameterEditorItemSliderItemViewModel>();
                _itemsVM.CollectionChanged += ItemsVM_CollectionChanged;
            }

            base.OnOriginalValueChanged(oldValue, newValue);

            if (newValue != null)
            {
                // The banner is shown only for a Banner control that is not read-only; it is never
                // hidden again here.
                if ((newValue.m_eControlType == SiEParameterControlType.Banner) &&
                    (newValue.m_tsIsReadOnly.Value == false))
                {
                    IsBannerVisible = true;
                }

                if (newValue.m_rangeInfo != null)
                {
                    SiCParameterEditorItemSliderItemViewModel sliderItem;
                    // Only one slider item is ever added, so later calls reuse item 0 and only
                    // refresh its range, type and qualitative bounds. Its event handlers are
                    // attached once, here, so repeated updates never subscribe twice.
                    if (_itemsVM.Count == 0)
                    {
                        sliderItem = new SiCParameterEditorItemSliderItemViewModel();
                        sliderItem.CurrentValueChanged += Slider_CurrentValueChanged;
                        sliderItem.CurrentSliderStateChanged += Slider_CurrentSliderStateChanged;

                        // WFA R3.7: In FenraNotyle RoundedCurvedRight the banner is embedded into the slider.
                        // To avoid double banners, we merely set a respective flag at the slider.
                        if (IsBannerVisible &&
                            (SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.RoundedCurvedRight))
                        {
                            // This is evaluated only when the item is created; a later change of
                            // IsBannerVisible or of the control style does not reach an existing
                            // item.
                            sliderItem.HasBanner = true;
                        }
                        _itemsVM.Add(sliderItem);
                    }
                    else
                    {
                        sliderItem = _itemsVM[0];
                    }

                    sliderItem.OriginalValue = newValue.m_rangeInfo;
                    sliderItem.ParameterType = newValue.m_eParameters;

                    bool isQualitative = (newValue.m_eControlType == SiEParameterControlType.Qualitative);
                    sliderItem.IsQualitative = isQualitative;
                    // Qualitative bounds come from the parameter configuration, not from the range
                    // info, and are set only for qualitative parameters.
                    if (isQualitative)
                    {
                        sliderItem.QualitativeMinimum = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetQualitativeMinimum(newValue.m_eParameters);
                        sliderItem.QualitativeMaximum = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetQualitativeMaximum(newValue.m_eParameters);
                    }
                }
            }
        }

        /// <summary>
        /// Send the current item value to the SOF.
        /// </summary>
        public void SendCurrentState(SiSRangeInfo info = null)
        {
            // Nothing is posted while IsUpdating is set, so values applied during an update are
            // not sent back.
            if (!IsUpdating)
            {
                SiSMessageWFASelectionListData gsd = new SiSMessageWFASelectionListData();
                // The copy is changed below, so OriginalValue itself keeps its range and flags.
                gsd.m_ParameterInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);
                // With no info, the range from OriginalValue is sent unchanged, as when only the
                // banner state changes.
                if (info != null)
                {
                    gsd.m_ParameterInfo.m_rangeInfo = info;
                }
                // When the banner is unchecked, the copy goes out with reset-to-factory true and
                // unlocked false. When it is checked, it goes out with unlocked true and the reset
                // flag as copied from OriginalValue.
                if (IsBannerChecked == false)
                {
                    gsd.m_ParameterInfo.m_bIsResetToFactorySettings = true;
                }
                gsd.m_ParameterInfo.m_bIsUnlocked = IsBannerChecked;
                gsd.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.P_ADJUST_EDIT);

                new SiCAPIMessageWFASelectionListLevel2(gsd).Post();
            }
        }

        /// <summary>
        /// Pass the updated range info on to the slider item.
        /// </summary>
        /// <param name="updateValue"></param>
        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdate(updateValue);
            if (updateValue != null &&
                updateValue.m_rangeInfo != null &&
                _itemsVM != null &&
                _itemsVM.Count > 0)
            {
                _itemsVM[0].Update(updateValue.m_rangeInfo, true);
            }
        }

        /// <summary>
        /// Update the view.
        /// </summary>
        void ItemsVM_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Move and Replace leave the flags as they were. With zero items nothing is reset, and
            // with more than one item Unit is not changed.
            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Reset)
            {
                // More than one item.
                if (_itemsVM.Count > 1)
                {
                    for (int i = 0; i < _itemsVM.Count; i++)
                    {
                        var itemVm = _itemsVM[i];
                        if (i == 0)
                        {
                            itemVm.IsFirst = true;
                            itemVm.IsLast = false;
                        }
                        else if (i == (_itemsVM.Count - 1))
                        {
                            itemVm.IsFirst = false;
                            itemVm.IsLast = true;
                        }
                        else
                        {
                            itemVm.IsFirst = false;
                            itemVm.IsLast = false;
                        }
                    }
                }
                // Exactly one item.
                else if (_itemsVM.Count == 1)
                {
                    _itemsVM[0].IsLast = true;
                    _itemsVM[0].IsFirst = true;

                    // Unit follows the single item, so SliderText is refreshed whenever that item
                    // is added.
                    Unit = _itemsVM[0].Unit;
                }
            }
        }

        // A new slider value is available.
        void Slider_CurrentValueChanged(object sender, EventArgs e)
        {
            var effSlider = sender as SiCParameterEditorItemSliderItemViewModel;
            if (effSlider != null)
            {
                // Send the value to the SOF only when the control loses focus.
                // This is especially important for TouchSlider, because each current slider value lead to a
                // bindingtransition, which is too slow with Basic GUI for realtime response.
                if ((effSlider.CurrentSliderState == SiESliderState.Curser) ||
                    (effSlider.CurrentSliderState == SiESliderState.NotCurser) ||
                    IsTextKeyboardFocused())
                {
                    // Copy the origin slider values, then update the value.
                    SiSRangeInfo gsrd = effSlider.GetRangeInfo();
                    // The range copy from GetRangeInfo is flagged Relative before it is sent.
                    gsrd.m_eRangeManipulation = SiERangeManipulation.Relative;

                    SendCurrentState(gsrd);
                }
            }
        }

        // Some properties of a slider has been changed.
        void Slider_CurrentSliderStateChanged(object sender, EventArgs e)
        {
            var sliderItem = sender as SiCParameterEditorItemSliderItemViewModel;
            if (sliderItem != null)
            {
                // A value change that arrives in NotCurser state is also posted by
                // Slider_CurrentValueChanged, so one change can lead to two posts.
                if (sliderItem.CurrentSliderState == SiESliderState.NotCurser)
                {
                    // It happens that the value is adjusted, by dragging the slider, but without getting the focus.
                    // In such situations we should send the new value to the SOF,
                    // which does not happen within Slider_CurrentValueChanged,
                    // because the slider does not have the focus.
                    SendCurrentState(sliderItem.GetRangeInfo());
                }
            }
        }

        public override void OnAfterUpdate()
        {
            if (!IsSelected) // Value not in edit process
            {
                // This requires at least one slider item; unlike the other members it does not
                // check _itemsVM. The clamp runs only while the item is not selected, so a value
                // being edited is left alone. Example: with Minimum 0, Maximum 100 and
                // CurrentValue 120, CurrentText becomes "100".
                if (_itemsVM[0].CurrentValue < _itemsVM[0].Minimum)
                {
                    _itemsVM[0].CurrentText = _itemsVM[0].Minimum.ToString(); // _itemsVM[0].Minimum is of the same slidertype as _itemsVM[0].CurrentText.
                }
                else if (_itemsVM[0].CurrentValue > _itemsVM[0].Maximum)
                {
                    _itemsVM[0].CurrentText = _itemsVM[0].Maximum.ToString(); // _itemsVM[0].Maximum is of the same slidertype as _itemsVM[0].CurrentText.
                }
            }
        }

        /// <summary>
        /// Handle the update of the OriginalValue.
        /// </summary>
        /// <param name="updateValue"></param>
        protected override void OnUpdateOriginalValue(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);
        }

        /// <summary>
        /// When the banner checkbox is checked, we need to send the rangeinfo of the slider to the WFA Controller
        /// too, because the visibility is depending of the this rangeInfo.
        /// </summary>
        protected override void OnIsBannerCheckedChanged()
        {
            base.OnIsBannerCheckedChanged();

            // Sends with no range info, so the range from OriginalValue goes out with the new lock
            // state.
            SendCurrentState();
        }

        /// <summary>
        /// When this viewmodel is selected, the focus should be set to the slider item.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);
            // The focus moves only when the item becomes selected, not when it is deselected.
            if (IsSelected)
            {
                if (_itemsVM != null && _itemsVM.Count > 0)
                {
                    // Set the focus on the slider control
                    SetSliderFocus();
                }
            }
        }

        /// <summary>
        /// Execute tab key navigation pass-through.
        /// </summary>
        public override void ExecuteTab()
        {
            // Text focus moves to the slider. Slider focus passes the tab on to the base. With
            // neither, the tab does nothing.
            if (IsTextKeyboardFocused())
            {
                SetSliderFocus();
            }
            else if (IsKeyboardFocused())
            {
                base.ExecuteTab();
            }
        }
        #endregion
    }
}
