namespace SiCommonGUI.ViewModel
{
    using System;
    using System.Windows;
    using System.ComponentModel;

    using FenraNo.CustomControls;

    using VelleVan;
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;

    /// <summary>
    /// Compact parameter editor item that shows a parameter as a check box. A range value of 0 is
    /// unchecked and any other value is checked.
    /// </summary>
    public class SiCParameterEditorCompactItemCheckBoxViewModel : SiCParameterEditorCompactItemViewModel
    {
        /// <summary>
        /// The IsChecked property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked",
            typeof (bool),
            typeof (SiCParameterEditorCompactItemCheckBoxViewModel),
            new FrameworkPropertyMetadata(false, IsCheckedPropertyChanged));

        [Browsable(true),
         Category("Evvovik"),
         Description("Steuert ob der CheckBox gecheckt wird")]
        public bool IsChecked {
            get { return (bool) GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        private static void IsCheckedPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            var paramEditorItem = sender as SiCParameterEditorCompactItemCheckBoxViewModel;

            if (paramEditorItem != null)
            {
                paramEditorItem.OnValueChanged();
            }
        }

        #region CONSTRUCTION AND INITIALIZATION


        public SiCParameterEditorCompactItemCheckBoxViewModel(SiSParameterValueCompactInfo originalValue) : base(originalValue)
        {

        }

        /// <summary>
        /// Any nonzero value counts as checked, for example 0.5 or -1.
        /// </summary>
        private bool GetBoolFromRange(SiSRangeInfo rangeInfo)
        {
            return rangeInfo.m_dValue != 0;
        }

        public override void ResetValue()
        {
            IsChecked = GetBoolFromRange(OriginalValue.m_Value);
        }

        /// <summary>
        /// Writes 1 or 0 back first, so the returned deep copy and the following IsValueChanged
        /// both see the confirmed state.
        /// </summary>
        public override SiSParameterValueCompactInfo ConfirmChange()
        {
            OriginalValue.m_Value.m_dValue = IsChecked ? 1 : 0;

            SiSParameterValueCompactInfo returnValue = SiCDeepCopyHelper.DeepCopy(OriginalValue);

            this.UpdateIsValueChanged();
            return returnValue;
        }

        public override void ResetToFactoryValue()
        {
            // Only a factory value of exactly 1 checks the box. Unlike GetBoolFromRange, a value
            // of 2 leaves it unchecked.
            this.IsChecked = this.FactorySettingsValue == 1;
        }

        protected override void OnUpdate(SiSParameterValueCompactInfo updateInfo)
        {
            // The base update runs first, so OriginalValue already holds the updated value.
            base.OnUpdate(updateInfo);
            
            if (OriginalValue != null && OriginalValue.m_Value != null)
            {
                var rangeInfo = OriginalValue.m_Value;
                IsChecked = GetBoolFromRange(rangeInfo);
            }
        }

        public override void OnValueChanged()
        {
            // A change made while not updating makes the item current. Changes during an update
            // leave IsCurrent alone.
            if (!IsUpdating && !IsCurrent) IsCurrent = true;    
            base.OnValueChanged();
        }

        protected override void UpdateIsValueChanged()
        {
            IsValueChanged = IsChecked != this.GetBoolFromRange(OriginalValue.m_Value);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // Focus is requested only when the item becomes current and the parent preset is not
            // editing.
            if (propertyName.Equals("IsCurrent") && IsCurrent && this.ParentPreset != null && !this.ParentPreset.IsEditing) this.SetFocusSwitch = true;            
        }

        #endregion CONSTRUCTION AND INITIALIZATION
    }
}
