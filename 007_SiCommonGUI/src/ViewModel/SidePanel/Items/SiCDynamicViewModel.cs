/*
 * Wrapper item that picks a concrete inner view model from its toggle, slider, checkbox and
 * radio-button flags, and rebuilds it when an update changes one of those flags. Height category,
 * vertical margin, updates, selection changes, collapsed state and cleanup are all passed on to
 * the inner view model. The constructor builds the inner view model immediately, so DynamicItemVM
 * is set as soon as construction finishes.
 */
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCDynamicViewModel : SiCSidePanelItemViewModel
    {
        private bool _hasToggle;
        private bool _hasSlider;
        private bool _isCheckbox;
        private bool _isRadioButton;
        /// <summary>
        /// This flag reaches only the slider-only variant, and Update never changes it.
        /// </summary>
        private bool _forceIconDisplay;

        private SiCSidePanelItemViewModel _dynamicItemVM;
        public SiCSidePanelItemViewModel DynamicItemVM
        {
            get => _dynamicItemVM;
            private set => SetField(ref _dynamicItemVM, value);
        }
        

        /// <summary>
        /// Delegated to the inner view model. A change is announced only when UpdateDynamicItemVM
        /// replaces that view model.
        /// </summary>
        public override SiEHeightCategory HeightCategory => _dynamicItemVM.HeightCategory;

        public override bool NeedsVerticalMargin
        {
            get
            {
                // The lifted comparison of a bool? with null is true exactly when DynamicItemVM is
                // not null. Outside ModernImperial, the wrapper always asks for a margin.
                if (SiCThemeSettings.CurrentControlStyle == EControlStyle.ModernImperial &&
                    DynamicItemVM?.NeedsVerticalMargin != null)
                {
                    return DynamicItemVM.NeedsVerticalMargin;
                }
                return true;
            }
        }

        public SiCDynamicViewModel(SiIListItemInfoAdapterViewModel adapter, bool hasToggle, bool hasSlider, bool isCheckbox, bool isRadioButton, bool forceIconDisplay)
            :base(adapter)
        {
            _hasToggle = hasToggle;
            _hasSlider = hasSlider;
            _isCheckbox = isCheckbox;
            _isRadioButton = isRadioButton;
            _forceIconDisplay = forceIconDisplay;
            UpdateDynamicItemVM();
        }

        public override void Update(SiSListItemInfoBase updateInfo)
        {
            // The base and the current inner view model receive the update first, and only then
            // are the flags compared. A replacement built below is created from Adapter and does
            // not receive this updateInfo through Update.
            base.Update(updateInfo);

            if (DynamicItemVM != null)
            {
                DynamicItemVM.Update(updateInfo);
            }

            if (updateInfo is SiSSidePanelItemInfo info)
            {
                bool vmIsDefect = false;

                // A null flag in the info means unchanged, and only a differing value counts. For
                // example, m_hasSlider = true while _hasSlider is false, with the other flags
                // null, sets one flag. Several changed flags still cause a single rebuild.
                if (info.m_hasToggle.HasValue && info.m_hasToggle.Value != _hasToggle)
                {
                    _hasToggle = info.m_hasToggle.Value;
                    vmIsDefect = true;
                }
                if (info.m_hasSlider.HasValue && info.m_hasSlider.Value != _hasSlider)
                {
                    _hasSlider = info.m_hasSlider.Value;
                    vmIsDefect = true;
                }
                if (info.m_isCheckbox.HasValue && info.m_isCheckbox.Value != _isCheckbox)
                {
                    _isCheckbox = info.m_isCheckbox.Value;
                    vmIsDefect = true;
                }
                if (info.m_isRadioButton.HasValue && info.m_isRadioButton.Value != _isRadioButton)
                {
                    _isRadioButton = info.m_isRadioButton.Value;
                    vmIsDefect = true;
                }

                if (vmIsDefect)
                {
                    UpdateDynamicItemVM();
                }
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            DynamicItemVM?.Cleanup();
        }

        public override void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems)
        {
            base.HandleSelectionWithinSidePanelChanged(selectedItems);

            if (DynamicItemVM != null)
            {
                DynamicItemVM.HandleSelectionWithinSidePanelChanged(selectedItems);
            }
        }

        protected override void OnIsCollapsedChanged()
        {
            base.OnIsCollapsedChanged();

            if (DynamicItemVM != null)
            {
                // The inner view model follows the wrapper's collapsed state, so both render
                // alike.
                DynamicItemVM.IsCollapsed = IsCollapsed;
            }
        }

        private void UpdateDynamicItemVM()
        {
            // The old inner view model is cleaned up before it is replaced. For a clickable one,
            // that removes its adapter subscription and shortcut registration.
            DynamicItemVM?.Cleanup();

            // Branches are checked in order: slider beats checkbox and radio, and checkbox beats
            // radio and toggle. For example, isCheckbox = true with hasToggle = true and no slider
            // yields a checkbox, not a toggle.
            if (_hasSlider && _hasToggle)
            {
                DynamicItemVM = new SiCToggleButtonWithSliderViewModel(Adapter);
            }
            else if (_hasSlider && !_hasToggle)
            {
                DynamicItemVM = new SiCSidePanelItemSliderViewModel(Adapter)
                {
                    ForceIconDisplay = _forceIconDisplay
                };
            }
            else if (_isCheckbox)
            {
                DynamicItemVM = new SiCCheckBoxViewModel(Adapter);
            }
            else if (_isRadioButton)
            {
                DynamicItemVM = new SiCRadioButtonTextOnlyViewModel(Adapter);
            }
            else if (!_hasSlider && _hasToggle)
            {
                // In diagnostic function lists under ModernImperial, a plain toggle is shown as a
                // checkbox instead.
                if ((Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.DiagnosticFunctionSelectionList) && 
                     (SiCThemeSettings.CurrentControlStyle == EControlStyle.ModernImperial))
                {
                    DynamicItemVM = new SiCCheckBoxViewModel(Adapter);
                }
                else
                {
                    DynamicItemVM = new SiCToggleButtonViewModel(Adapter);
                }
            }
            else
            {
                // With no flag set, the fallback is a narrow button without icon and not small.
                DynamicItemVM = new SiCButtonViewModel(Adapter);
            }
            // HeightCategory comes from the inner view model, so it changes whenever that view
            // model is replaced.
            OnPropertyChanged(nameof(HeightCategory));
        }
    }
}
