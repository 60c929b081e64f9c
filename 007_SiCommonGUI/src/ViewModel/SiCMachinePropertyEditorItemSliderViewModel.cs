/*
 * Wraps a slider view model inside a machine-property editor item and posts the property back
 * whenever the slider reports a change. OnUpdate creates the slider view model the first time it
 * runs and feeds it each incoming range, while OnOriginalValueChanged pushes the stored range into
 * it. A value change always posts, but a slider state change posts only once the state is
 * Confirmed. Each post sends a copy of OriginalValue that carries the slider's current range, as a
 * level-2 selection list message targeted at machine properties.
 */
using FenraNo.CustomControls;
using System;
using System.Windows;
using SiCommonGUI.Helpers;
using VelleVan.Consts;
using VelleVan;
using SiESliderState = FenraNo.SiESliderState; // FenraNo.CustomControls has an enum of this name too

namespace SiCommonGUI.ViewModel
{
    public class SiCMachinePropertyEditorItemSliderViewModel :
        SiCMachinePropertyEditorItemViewModel
    {
        public SiCMachinePropertyEditorItemSliderViewModel(): this(null)
        {
        }
        public SiCMachinePropertyEditorItemSliderViewModel(SiSMachinePropertyInfo originalValue)
            : base(originalValue)
        {
        }

        public SiCSliderViewModel CurrentSliderVM
        {
            get;
            private set;
        }

        protected override void OnOriginalValueChanged(SiSMachinePropertyInfo oldValue, SiSMachinePropertyInfo newValue)
        {
            base.OnOriginalValueChanged(oldValue, newValue);
            if (newValue != null && newValue.m_rangeInfo != null)
            {
                CurrentSliderVM.OriginalValue = newValue.m_rangeInfo;
            }
        }

        /// <summary>
        /// The message is built from the copy helper's result, not from OriginalValue, so
        /// m_rangeInfo is replaced on that result. When info is null, the copied range is sent
        /// unchanged.
        /// </summary>
        void SendCurrentState(SiSRangeInfo info = null)
        {
            var d = new SiSMessageWFASelectionListData();
            d.m_MachinePropertyInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);
            if (info != null)
                d.m_MachinePropertyInfo.m_rangeInfo = info;
            d.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.STMachineProperty);
            new SiCAPIMessageWFASelectionListLevel2(d).Post();
        }
        protected override void OnUpdate(SiSMachinePropertyInfo updateValue)
        {
            base.OnUpdate(updateValue);
            // The null check means the slider and its two event subscriptions are created once.
            // Later updates reuse the same slider, and no handler is attached twice.
            if (CurrentSliderVM == null)
            {
                CurrentSliderVM = new SiCSliderViewModel();
                CurrentSliderVM.CurrentValueChanged += CurrentSliderVM_CurrentValueChanged;
                CurrentSliderVM.CurrentSliderStateChanged += CurrentSliderVM_CurrentSliderStateChanged;
            }

            if(updateValue!=null && updateValue.m_rangeInfo!=null)
                CurrentSliderVM.Update(updateValue.m_rangeInfo, true);
        }

        protected override void OnUpdateOriginalValue(SiSMachinePropertyInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);
        }

        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);
            // Base runs first and resets IsSelected from the stored isSelected flag, so this test
            // sees that value and not the selection that triggered the change.
            if (IsSelected == true)
                CurrentSliderVM.SetFocusSwitch = true;
        }

        void CurrentSliderVM_CurrentValueChanged(object sender, EventArgs e)
        {
            if (CurrentSliderVM != null)
            {
                SendCurrentState(CurrentSliderVM.GetRangeInfo());
            }
        }

        void CurrentSliderVM_CurrentSliderStateChanged(object sender, EventArgs e)
        {
            if (CurrentSliderVM != null)
            {
                if(CurrentSliderVM.CurrentSliderState == SiESliderState.Confirmed)
                SendCurrentState(CurrentSliderVM.GetRangeInfo());
            }
        }
    }
}
