/*
 * Presents a range parameter through a slider item view model held in _itemsVM and exposed as
 * Items. The first original value that carries range info creates the slider and wires its value
 * and slider-state events; later original values and updates reuse that slider and are forwarded
 * to it. User changes come back through those events to SendCurrentState. It posts a deep copy of
 * the parameter with the slider's range, the unlock flag and, when the banner is unchecked, a
 * factory-reset flag. The focus helpers and ExecuteTab move keyboard focus between the slider's
 * text box and the slider itself.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using VelleVan;
using SiCommonGUI.Helpers;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Collection;
using FenraNo.Collections;
using FenraNo.CustomControls;
using SiESliderState = FenraNo.SiESliderState; // FenraNo.CustomControls has an enum of this name too
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemSliderViewModel : SiCParameterEditorItemViewModel
    {
        /// <summary>
        /// Code here adds a slider only while the list is empty, and otherwise works on the item at
        /// index 0.
        /// </summary>
        private SiCObservableCollection<SiCParameterEditorItemSliderItemViewModel> _itemsVM;

        /// <summary>
        /// A view over the same list, typed to the slider interface.
        /// </summary>
        public SiCTypedCollectionViewSource<SiISlider> Items { get; private set; }
        
        /// <summary>
        /// Mirrors the unit of a lone slider; every set raises a change notification, even when the
        /// value is the same.
        /// </summary>
        public string Unit
        {
            get { return _unit; }

            set
            { 
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }

        private string _unit = String.Empty;
        #region construction

        public SiCParameterEditorItemSliderViewModel() : this(null) { }

        public SiCParameterEditorItemSliderViewModel(SiSConfigParametersInfo originalValue)
            : base(originalValue)
        {
            // The unit is taken from a lone slider here; after that, ItemsVM_CollectionChanged
            // keeps it current.
            Items = new SiCTypedCollectionViewSource<SiISlider>(_itemsVM);

            if (_itemsVM.Count == 1)
            {
                Unit = _itemsVM[0].Unit;
            }
        }

        #endregion

        /// <summary>
        /// Asks for text focus only when the text box does not already have it; the request is a
        /// flag on the first slider.
        /// </summary>
        public void SetTextFocus()
        {
            if (!IsTextKeyboardFocused())
            {
                if (_itemsVM != null && _itemsVM.Count > 0)
                {
                    //das ist für windows.forms assigning gemacht(UHG Ex38):
                    _itemsVM[0].SetTextFocusSwitch = true;
                }
            }
        }

        public void SetSliderFocus()
        {
            if (_itemsVM != null && _itemsVM.Count > 0)
            {
                //das ist für windows.forms assigning gemacht(UHG Ex38):
                _itemsVM[0].SetFocusSwitch = true;
            }
        }

        /// <summary>
        /// Returns false when there is no slider.
        /// </summary>
        public bool IsTextKeyboardFocused()
        {
            bool isTextFocused = false;

            if (_itemsVM != null && _itemsVM.Count > 0)
            {
                isTextFocused = _itemsVM[0].IsTextKeyboardFocused;
            }

            return isTextFocused;
        }
        
        public bool IsKeyboardFocused()
        {
            bool isFocused = false;

            if (_itemsVM != null && _itemsVM.Count > 0)
            {
                isFocused = _itemsVM[0].IsKeyboardFocused;
            }

            return isFocused;
        }

        public SiCObservableCollection<SiCParameterEditorItemSliderItemViewModel> GetCurrentItemCollection()
        {
            return _itemsVM;
        }

        /// <summary>
        /// These layout hooks give the base class a centred banner and a stretched selection area;
        /// a NaN height leaves the selection's size to the layout.
        /// </summary>
        protected override VerticalAlignment GetBannerVerticalAlignment()
        {
            return VerticalAlignment.Center;
        }
        protected override VerticalAlignment GetSelectionVerticalAlignment()
        {
            return VerticalAlignment.Stretch;
        }
        protected override double GetSelectionHeight()
        {
            return double.NaN;
        }

        protected override void OnOriginalValueChanged(SiSConfigParametersInfo oldValue, SiSConfigParametersInfo newValue)
        {
            #region instances
            // Subscribed once at creation, so every later add updates IsFirst, IsLast and Unit.
            if (_itemsVM == null)
            {
                _itemsVM = new SiCObservableCollection<SiCParameterEditorItemSliderItemViewModel>();
                _itemsVM.CollectionChanged += ItemsVM_CollectionChanged;
            }
            #endregion

            base.OnOriginalValueChanged(oldValue, newValue);

            if (newValue != null)
            {
                if (newValue.m_eControlType == SiEParameterControlType.SliderBanner)
                {
                    // Nullable .Value requires a read-only flag for a slider-banner parameter; the
                    // banner is shown only when the parameter is writable.
                    if (!newValue.m_tsIsReadOnly.Value)
                    {
                        IsBannerVisible = true;
                    }
                }

                if (newValue.m_rangeInfo != null)
                {
                    SiCParameterEditorItemSliderItemViewModel itemVM;
                    // A slider that already exists is reused, so its event handlers stay attached
                    // only once.
                    if (_itemsVM.Count == 0)
                    {
                        itemVM = new SiCParameterEditorItemSliderItemViewModel();
                        itemVM.CurrentValueChanged += Slider_CurrentValueChanged;
                        itemVM.CurrentSliderStateChanged += Slider_CurrentSliderStateChanged;
                        // IsBannerVisible was just set for this parameter; the banner flag is
                        // applied only to a new slider, not to a reused one.
                        if (IsBannerVisible)
                        {
                            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.NextGeneration)
                            {
                                itemVM.HasBanner = true;
                            }
                        }

                        _itemsVM.Add(itemVM);
                    }
                    else
                    {
                        itemVM = _itemsVM[0];
                    }

                    // The parameter type drives the clamping done by the slider's text coercion.
                    itemVM.OriginalValue = newValue.m_rangeInfo;
                    itemVM.ParameterType = newValue.m_eParameters;
                }
            }
        }

        /// <summary>
        /// Nothing is posted while IsUpdating is set. Unlike the list-box editor, this method
        /// always copies the unlock flag from the banner, and an unchecked banner also marks the
        /// parameter for a reset to factory settings.
        /// </summary>
        public void SendCurrentState(VelleVan.Consts.SiSRangeInfo info = null)
        {
            if (!IsUpdating)
            {
                VelleVan.Consts.SiSMessageWFASelectionListData sMessageData =
                    new VelleVan.Consts.SiSMessageWFASelectionListData();

                sMessageData.m_ParameterInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);

                if (info != null)
                {
                    sMessageData.m_ParameterInfo.m_rangeInfo = info;
                }
                if (IsBannerChecked == false)
                {
                    sMessageData.m_ParameterInfo.m_bIsResetToFactorySettings = true;
                }

                sMessageData.m_ParameterInfo.m_bIsUnlocked = IsBannerChecked; 

                sMessageData.selectionListKey =
                    new VelleVan.Consts.SiCSelectionListKey(SiESelectionTarget.WFAMachineSettings);

                new SiCAPIMessageWFASelectionListLevel2(sMessageData).Post();
            }
        }

        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdate(updateValue);

            if (updateValue != null)
            {
                if (updateValue.m_rangeInfo != null)
                {
                    if (_itemsVM != null)
                    {
                        if (_itemsVM.Count > 0)
                        {
                            // Range updates go only to the first slider.
                            _itemsVM[0].Update(updateValue.m_rangeInfo, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads index 0 directly, so a slider must exist when this runs. For an unselected item, a
        /// value outside the range is corrected through the text: with a range of 0 to 50, a value
        /// of 60 writes "50".
        /// </summary>
        public override void OnAfterUpdate()
        {
            if (!IsSelected)
            {
                //Slider Value Fehler
                if (_itemsVM[0].CurrentValue < _itemsVM[0].Minimum)
                {
                    _itemsVM[0].CurrentText = _itemsVM[0].Minimum.ToString();
                }
                else if (_itemsVM[0].CurrentValue > _itemsVM[0].Maximum)
                {
                     _itemsVM[0].CurrentText = _itemsVM[0].Maximum.ToString();
                }
            }
        }

        protected override void OnUpdateOriginalValue(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);
        }

        protected override void OnIsBannerCheckedChanged()
        {
            base.OnIsBannerCheckedChanged();
            SendCurrentState();
        }

        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);

            // Selecting the item moves keyboard focus to the slider.
            if (IsSelected)
            {
                if (_itemsVM != null)
                {
                    if (_itemsVM.Count > 0)
                    {
                        SetSliderFocus();
                    }
                }
            }
        }

        /// <summary>
        /// Tab from the text box moves to the slider, and Tab from the slider falls through to the
        /// base; with neither focused, nothing happens.
        /// </summary>
        public override void ExecuteTab()
        {
            if (IsTextKeyboardFocused())
            {
                SetSliderFocus();
                return;
            }
            else if (IsKeyboardFocused())
            {
                base.ExecuteTab();
            }
        }

        void ItemsVM_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Move and Replace are ignored. With three sliders, the first gets IsFirst, the last
            // gets IsLast, and the middle one gets neither. With no sliders, nothing changes.
            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (_itemsVM.Count > 1)
                {
                    for (int i = 0; i < _itemsVM.Count; i++)
                    {
                        SiCParameterEditorItemSliderItemViewModel item = _itemsVM[i];
                        if (i == 0)
                        {
                            item.IsFirst = true;
                            item.IsLast = false;
                        }
                        else if (i == this._itemsVM.Count - 1)
                        {
                            item.IsFirst = false;
                            item.IsLast = true;
                        }
                        else
                        {
                            item.IsFirst = false;
                            item.IsLast = false;
                        }
                    }
                }
                else if (_itemsVM.Count == 1)
                {

                    _itemsVM[0].IsLast = true;
                    _itemsVM[0].IsFirst = true;
                    // A lone slider is both first and last, and its unit becomes the editor's
                    // unit.
                    Unit = _itemsVM[0].Unit;
                }
            }
        }

        void Slider_CurrentValueChanged(object sender, EventArgs e)
        {
            SiCParameterEditorItemSliderItemViewModel itemVM = sender as SiCParameterEditorItemSliderItemViewModel;

            if (itemVM != null)
            {
                //TestResult  vom WFA für Laser Turbo, Imput mit Text soll zur Schnittstelle gesendet werden
                if (itemVM.CurrentSliderState == SiESliderState.ValueChanged ||
                    itemVM.CurrentSliderState == SiESliderState.NS ||
                    IsTextKeyboardFocused())
                {
                    VelleVan.Consts.SiSRangeInfo rangeInfo = itemVM.GetRangeInfo();
                    rangeInfo.m_eRangeManipulation = VelleVan.Consts.SiERangeManipulation.Relative;
                    SendCurrentState(rangeInfo);
                }
            }
        }

        void Slider_CurrentSliderStateChanged(object sender, EventArgs e)
        {
            SiCParameterEditorItemSliderItemViewModel itemVM = sender as SiCParameterEditorItemSliderItemViewModel;

            if (itemVM != null)
            {
                // A ValueChanged state sends the slider's range without marking it relative.
                if (itemVM.CurrentSliderState == SiESliderState.ValueChanged)
                {
                    SendCurrentState(itemVM.GetRangeInfo());
                }
            }
        }
    }
}
