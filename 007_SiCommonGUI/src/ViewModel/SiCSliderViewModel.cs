/*
 * Holds a slider's range, step sizes, precision, value and state as WPF dependency properties,
 * filled from an SiSRangeInfo model and read back into one. OnUpdate copies each field of an
 * incoming update that is not marked as ignored into these properties. Precision goes first so
 * Minimum and Maximum are rounded with it, and the range and validation mode come before
 * CurrentValue so the new value is checked against the new limits. Every CurrentValue write runs
 * through CurrentValueCoerceValue, which rounds, clamps or snaps the value and sets the
 * out-of-range flag and tooltip. Changes made outside OnUpdate raise CurrentValueChanged or
 * CurrentSliderStateChanged, while the two lock flags mute them during an update. GetRangeInfo
 * builds the outgoing SiSRangeInfo from a copy of OriginalValue plus the current value and state.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.ParameterEditor;
using FenraNo;
using FenraNo.CustomControls;
using SiESliderState = FenraNo.SiESliderState; // FenraNo.CustomControls has an enum of this name too
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel
{
    public class SiCSliderViewModel : SiCModelBasedViewModel<SiSRangeInfo>, SiISlider
    {
        /// <summary>
        /// True only while OnUpdate assigns CurrentSliderState, so
        /// CurrentSliderStatePropertyChanged does not raise CurrentSliderStateChanged for a state
        /// that came from the model.
        /// </summary>
        private bool _isCurrentSliderStateLocked;
        /// <summary>
        /// True only while OnUpdate assigns CurrentValue, so no CurrentValueChanged event is raised
        /// for model-driven values; coercion still runs during that assignment.
        /// </summary>
        private bool _isCurrentValueLocked;

        #region Events

        /// <summary>
        /// Occurs, when the Property CurrentValue changed
        /// </summary>
        public event System.EventHandler CurrentValueChanged;

        /// <summary>
        /// Occurs, when the Property CurrentSliderState changed
        /// </summary>
        public event System.EventHandler CurrentSliderStateChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Written only by OnUpdate, already rounded to Precision; defaults are 0 for Minimum and
        /// 100 for Maximum.
        /// </summary>
        [Browsable(false)]
        public double Minimum {
            get { return (double) GetValue(MinimumProperty); }
            private set { SetValue(MinimumProperty, value); }
        }

        [Browsable(false)]
        public double Maximum
        {
            get { return (double) GetValue(MaximumProperty); }
            private set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Used by coercion as the snap step and to detect a range no wider than one step. OnUpdate
        /// ignores an incoming NaN or 0, so the default 0.1 or the last valid step stays.
        /// </summary>
        [Browsable(false)]
        public double SmallChange {
            get { return (double) GetValue(SmallChangeProperty); }
            private set { SetValue(SmallChangeProperty, value); }
        }

        [Browsable(false)]
        public bool TickFrequencyEnabled {
            get { return (bool) GetValue(TickFrequencyEnabledProperty); }
            private set { SetValue(TickFrequencyEnabledProperty, value); }
        }

        /// <summary>
        /// Read-only dependency property; only OnUpdate writes it, through the private key, from
        /// m_tsHasValueChanges.
        /// </summary>
        public bool HasValueChanges {
            get { return (bool)GetValue(HasValueChangesProperty); }
            private set { SetValue(HasValueChangesPropertyKey, value); }
        }

        /// <summary>
        /// GUI Validation is active     
        /// </summary>
        public bool IsMinMaxGUIValidationActive
        {
            // Defaults to true. While true, coercion clamps values to Minimum and Maximum; while
            // false, it keeps the value and flags it through IsValueOutOfRange.
            get { return (bool)GetValue(IsMinMaxGUIValidationActiveProperty); }
            private set { SetValue(IsMinMaxGUIValidationActivePropertyKey, value); }
        }

        /// <summary>
        /// CurrentValue is out of range or wrong
        /// </summary>
        public bool IsValueOutOfRange
        {
            // Set only by coercion. It is true only when min/max validation is off and the value
            // lies outside the range or the range is narrower than SmallChange.
            get { return (bool)GetValue(IsValueOutOfRangeProperty); }
            private set { SetValue(IsValueOutOfRangePropertyKey, value); }
        }

        //the following 2 dependency properties are ISlider properties and not bound within the SiCSlider
        [Browsable(false)]
        public bool IsValueForMinOrMaxSliderValid {
            // Reset to true at the start of every coercion. It is set to false only when the value
            // lies strictly inside the range and SmallChange is at least Maximum minus Minimum.
            get { return (bool) GetValue(IsValueForMinOrMaxSliderValidProperty); }
            private set { SetValue(IsValueForMinOrMaxSliderValidProperty, value); }
        }

        [Browsable(false)]
        public double LargeChange {
            get { return (double) GetValue(LargeChangeProperty); }
            private set { SetValue(LargeChangeProperty, value); }
        }

        [Browsable(false)]
        public double TickFrequency {
            get { return (double) GetValue(TickFrequencyProperty); }
            private set { SetValue(TickFrequencyProperty, value); }
        }

        /// <summary>
        /// Number of decimals used to round CurrentValue, Minimum, Maximum and the snap step. The
        /// default of 0 rounds values to whole numbers until an update supplies a precision.
        /// </summary>
        [Browsable(false)]
        public int Precision {
            get { return (int) GetValue(PrecisionProperty); }
            private set { SetValue(PrecisionProperty, value); }
        }

        /// <summary>
        /// Every write first goes through CurrentValueCoerceValue. CurrentValuePropertyChanged then
        /// runs only if the coerced result differs from the stored value. The default is 50.
        /// </summary>
        [Browsable(false)]
        public double CurrentValue {
            get { return (double) GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        /// <summary>
        /// Raises CurrentValueChanged through OnCurrentValueChanged unless OnUpdate holds the lock.
        /// A missing old value is passed on as NaN.
        /// </summary>
        private static void CurrentValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var viewModel = sender as SiCSliderViewModel;
            if (viewModel != null && args.NewValue != null && !viewModel._isCurrentValueLocked)
            {
                var oldValue = double.NaN;
                if (args.OldValue != null)
                {
                    oldValue = (double) args.OldValue;
                }
                viewModel.OnCurrentValueChanged(oldValue, (double) args.NewValue);
            }
        }

        /// <summary>
        /// Rounds the incoming value to Precision, then takes the first matching case. These are:
        /// clamp below Minimum, clamp above Maximum, snap to SmallChange in NumValue1412Style, flag
        /// a range narrower than one step, or keep the rounded value. It then syncs a parameter
        /// editor's text and sets IsValueOutOfRange and the tooltip.
        /// </summary>
        private static object CurrentValueCoerceValue(DependencyObject sender, object baseValue)
        {
            var result = baseValue;
            var viewModel = sender as SiCSliderViewModel;
            var paramModel = sender as SiCParameterEditorItemSliderItemViewModel;
            // Cleared on every pass so that a too-narrow result from an earlier value does not
            // linger.
            viewModel.IsValueForMinOrMaxSliderValid = true;
            if (baseValue is double)
            {
                var newval = (double)baseValue;
                //Slider setzt den Wert i.d.R. auf einstellige Dezimalstellen, wir setzen hier den auf den "moeglich" höchsten Wert zurück
                newval = Math.Round(newval, viewModel.Precision);

                // Example: Precision 1, Minimum 0, Maximum 10, validation on, input 12.34. It
                // rounds to 12.3, which is above Maximum, so the result is 10, and
                // IsValueOutOfRange later ends up false.
                if (newval < viewModel.Minimum && viewModel.IsMinMaxGUIValidationActive) {
                    result = viewModel.Minimum;
                } else if (newval > viewModel.Maximum && viewModel.IsMinMaxGUIValidationActive) {
                    result = viewModel.Maximum;
                } else if (SiCThemeSettings.CurrentControlStyle == EControlStyle.NumValue1412Style && newval >= viewModel.Minimum && newval <= viewModel.Maximum && Math.Round(viewModel.SmallChange, viewModel.Precision) != 0) {
                    //truncate the value to the small change
                    var smallchange = Math.Round(viewModel.SmallChange, viewModel.Precision);
                    // Snaps to a multiple of SmallChange. For example, 2.37 with SmallChange 0.05
                    // and Precision 2 gives 47.4, which rounds to 47 and then to 2.35. A
                    // SmallChange that rounds to 0 at this precision skips this branch.
                    var roundingWholeNumbers = Math.Round(newval/smallchange, viewModel.Precision);
                    var roundingWholeNumbersRounded =(int) Math.Round(roundingWholeNumbers, MidpointRounding.AwayFromZero);
                    result = Math.Round(roundingWholeNumbersRounded * smallchange, viewModel.Precision);
                    // When the sender is also a SiCParameterEditorItemSliderItemViewModel, its
                    // text gets the snapped value here. The sync step below then finds the text
                    // equal to the result and leaves it.
                    if (paramModel != null) {
                        paramModel.CurrentText = (result).ToString();
                    }
                } else if (newval > viewModel.Minimum && newval < viewModel.Maximum && viewModel.SmallChange >= (viewModel.Maximum - viewModel.Minimum)) {
                    result = newval;
                    viewModel.IsValueForMinOrMaxSliderValid = false;
                } else {
                	// Covers in-range values, and out-of-range values when validation is off. A
                	// NaN input also ends here, because every comparison with NaN is false.
                	result = newval;
                } 
                    
                // Empty text is filled with the result. Other text is replaced only if it differs
                // from the result and does not end in ",", "." or "0" and contains no ",".
                // Example: "3." or "2,5" stays as typed, while "7" becomes "6" if the result is 6.
                if (paramModel != null) {
                    if (string.IsNullOrEmpty(paramModel.CurrentText)) {
                        paramModel.CurrentText = result.ToString();
                    } else if (paramModel.CurrentText != null && paramModel.CurrentText != result.ToString() && !paramModel.CurrentText.EndsWith(",") && !paramModel.CurrentText.EndsWith(".") && !paramModel.CurrentText.EndsWith("0") && !paramModel.CurrentText.Contains(",")) {
                        paramModel.CurrentText = result.ToString();
                    }
                }

                // Acted on only when validation is off. With validation on, the value was already
                // clamped, so control falls through and clears the flag.
                if (newval < viewModel.Minimum || newval > viewModel.Maximum || !viewModel.IsValueForMinOrMaxSliderValid) {
                    if(!viewModel.IsMinMaxGUIValidationActive)
                    {
                        // The early return keeps IsValueOutOfRange true and skips the reset
                        // further down.
                        viewModel.SetValue(IsValueOutOfRangePropertyKey, true);

                        // tooltipp an das Value setzen, text abhängig von min/max
                        if (newval < viewModel.Minimum) {
                            viewModel.SetValue(ValueOutOfRangeTooltipTextProperty, SiCLanguageManager.TranslateString("IDS_TooltipValueTooLow"));
                        } else if (newval > viewModel.Maximum) {
                            viewModel.SetValue(ValueOutOfRangeTooltipTextProperty, SiCLanguageManager.TranslateString("IDS_TooltipValueTooHigh"));
                        } else {
                            // A value inside the range that was flagged only because the range is
                            // narrower than SmallChange gets no tooltip text.
                            viewModel.SetValue(ValueOutOfRangeTooltipTextProperty, null);
                        }
                        return result;
                    }
                }
                // Reached for every value that is in range and valid, and for every value while
                // validation is active.
                viewModel.SetValue(IsValueOutOfRangePropertyKey, false);
            }
            return result;
        }

        /// <summary>
        /// BasicSlider does not have this Dependency Property, it's been placed in this class to boost our ParameterEditor-Logic
        /// </summary>
        [Browsable(false)]
        public double DefaultValue {
            // Settable from outside, with a default of 100. Neither OnUpdate nor coercion in this
            // class writes it.
            get { return (double) GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }

        [Browsable(false)]
        public string Unit {
            get { return (string) GetValue(UnitProperty); }
            private set { SetValue(UnitProperty, value); }
        }

        [Browsable(false)]
        public SiESliderState CurrentSliderState
        {
            // A write made outside OnUpdate raises CurrentSliderStateChanged through the changed
            // callback.
            get { return (SiESliderState) GetValue(CurrentSliderStateProperty); }
            set { SetValue(CurrentSliderStateProperty, value); }
        }

        /// <summary>
        /// A missing or non-enum old value is reported as SiESliderState.Unknown.
        /// </summary>
        private static void CurrentSliderStatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var viewModel = sender as SiCSliderViewModel;
            if (viewModel != null && args.NewValue is SiESliderState && !viewModel._isCurrentSliderStateLocked)
            {
                var oldValue = SiESliderState.Unknown;
                if (args.OldValue is SiESliderState)
                {
                    oldValue = (SiESliderState)args.OldValue;
                }
                viewModel.OnCurrentSliderStateChanged(oldValue, (SiESliderState)args.NewValue);
            }
        }

        [Browsable(false)]
        public bool IsKeyboardFocused {
            get { return (bool)GetValue(IsKeyboardFocusedProperty); }
            set { SetValue(IsKeyboardFocusedProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("Enthält den Tooltiptext, der angezeigt wird wenn IsNumericalValueOutOfRange true ist.")]
        public string ValueOutOfRangeTooltipText
        {
            get { return (string)GetValue(ValueOutOfRangeTooltipTextProperty); }
            set { SetValue(ValueOutOfRangeTooltipTextProperty, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Passes a null range info to the base constructor.
        /// </summary>
        public SiCSliderViewModel()
            : this(null)
        {
        }

        public SiCSliderViewModel(SiSRangeInfo currentRangeInfo)
            : base(currentRangeInfo)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts from the DeepCopy of OriginalValue and replaces only m_dValue and
        /// m_eRangeManipulation. Minimum, Maximum, steps and unit therefore come from OriginalValue
        /// as last merged by OnUpdateOriginalValue, not from this view model's properties.
        /// </summary>
        public SiSRangeInfo GetRangeInfo()
        {
            // First create an deep copy of the original range info by using the mirror
            var originalRangeInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);

            // Update the original range info with the data mirrored from the slider model.
            originalRangeInfo.m_dValue = CurrentValue;

            var sliderState = CurrentSliderState;
            // This is the reverse of the mapping in OnUpdate, so a state received from the model
            // is sent back as the same manipulation value. Unknown and any other state map to
            // ManipulationRequiredUnknown.
            switch (sliderState)
            {
                case SiESliderState.HasValueBeenManipulatedByTarget:
                    originalRangeInfo.m_eRangeManipulation = SiERangeManipulation.ManipulationRequiredInformationAcquisition;
                    break;
                case SiESliderState.EndValueManipulation:
                    originalRangeInfo.m_eRangeManipulation = SiERangeManipulation.ManipulationRequiredUserInteraction;
                    break;
                case SiESliderState.DoesValueManipulationNeedUserInteraction:
                    originalRangeInfo.m_eRangeManipulation = SiERangeManipulation.ManipulationRequiredStateChanged;
                    break;
                default:
                    originalRangeInfo.m_eRangeManipulation = SiERangeManipulation.ManipulationRequiredUnknown;
                    break;
            }

            return originalRangeInfo;
        }

        /// <summary>
        /// Runs the base update first, then applies each field only when it is not the model's
        /// ignore marker. The markers are NaN for doubles, no value for nullables,
        /// IsPrecisionIgnore, SiSStringTemplates.IsIgnore and ManipulationRequiredUnknown, so a
        /// partial update leaves the other properties as they are.
        /// </summary>
        protected override void OnUpdate(SiSRangeInfo updateValue)
        {
            base.OnUpdate(updateValue);

            if (updateValue != null)
            {
                if (!updateValue.IsPrecisionIgnore())
                {
                    // Must precede the Minimum and Maximum assignments, which round with
                    // Precision.
                    Precision = updateValue.m_iPrecision;
                }

                if (!double.IsNaN(updateValue.m_dMaximum))
                {
                    // Example: m_dMaximum 12.3456 with Precision 2 is stored as 12.35. Math.Round
                    // without a mode rounds exact midpoints to the even digit.
                    Maximum = Math.Round(updateValue.m_dMaximum, Precision);
                }
                if (!double.IsNaN(updateValue.m_dMinimum))
                {
                    Minimum = Math.Round(updateValue.m_dMinimum, Precision);
                }
                // Stored unrounded; coercion rounds it to Precision each time it is used.
                if (!double.IsNaN(updateValue.m_dSmallChange) && !updateValue.m_dSmallChange.Equals(0))
                {
                    SmallChange = updateValue.m_dSmallChange;
                }
                if (updateValue.m_bIsSnapToTickEnabled.HasValue)
                {
                    TickFrequencyEnabled = updateValue.m_bIsSnapToTickEnabled.Value;
                }

                // HasValueChanges
                if (updateValue.m_tsHasValueChanges.HasValue)
                {
                    // Written through the key because HasValueChanges is a read-only dependency
                    // property.
                    SetValue(HasValueChangesPropertyKey, updateValue.m_tsHasValueChanges.Value); 
                }


                // IsMinMaxGUIValidationActive
                if (updateValue.m_tsIsMinMaxGUIValidationActive.HasValue)
                {
                    // Set before CurrentValue so the coercion below already uses the new clamping
                    // mode.
                    SetValue(IsMinMaxGUIValidationActivePropertyKey, updateValue.m_tsIsMinMaxGUIValidationActive.Value); 
                }
                               
                

                // Other values
                if (!double.IsNaN(updateValue.m_dLargeChange) && !updateValue.m_dLargeChange.Equals(0))
                {
                    LargeChange = updateValue.m_dLargeChange;
                }
                if (!double.IsNaN(updateValue.m_dTickFrequency))
                {
                    TickFrequency = updateValue.m_dTickFrequency;
                }
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sUnit))
                {
                    Unit = updateValue.m_sUnit;
                }
                // Assigned after Precision, the range, SmallChange and the validation mode, so
                // coercion checks the incoming value against the new settings. The lock only mutes
                // the event; the value can still be clamped or snapped.
                if (!double.IsNaN(updateValue.m_dValue))
                {
                    _isCurrentValueLocked = true;
                    CurrentValue = updateValue.m_dValue;
                    _isCurrentValueLocked = false;
                }

                // An incoming ManipulationRequiredUnknown leaves CurrentSliderState unchanged. The
                // default case inside the switch is therefore reached only for other unmapped
                // values.
                if (updateValue.m_eRangeManipulation != SiERangeManipulation.ManipulationRequiredUnknown)
                {
                    _isCurrentSliderStateLocked = true;
                    switch (updateValue.m_eRangeManipulation)
                    {
                        case SiERangeManipulation.ManipulationRequiredStateChanged:
                            CurrentSliderState = SiESliderState.DoesValueManipulationNeedUserInteraction;
                            break;
                        case SiERangeManipulation.ManipulationRequiredInformationAcquisition:
                            CurrentSliderState = SiESliderState.HasValueBeenManipulatedByTarget;
                            break;
                        case SiERangeManipulation.ManipulationRequiredUserInteraction:
                            CurrentSliderState = SiESliderState.EndValueManipulation;
                            break;
                        default:
                            CurrentSliderState = SiESliderState.Unknown;
                            break;
                    }
                    _isCurrentSliderStateLocked = false;
                }
            }
        }

        /// <summary>
        /// Merges the non-ignored fields of an update into OriginalValue, which GetRangeInfo copies
        /// later. Unlike OnUpdate, it stores Minimum and Maximum unrounded and accepts a zero
        /// SmallChange or LargeChange. It also does not copy HasValueChanges, the validation flag
        /// or the snap-to-tick flag.
        /// </summary>
        protected override void OnUpdateOriginalValue(SiSRangeInfo updateValue) {
            base.OnUpdateOriginalValue(updateValue);

            if (updateValue != null) {
                //for information: some of the following values are currently not used in UI  yet.
                if (!double.IsNaN(updateValue.m_dMaximum)) {
                    OriginalValue.m_dMaximum = updateValue.m_dMaximum;
                }
                if (!double.IsNaN(updateValue.m_dMinimum)) {
                    OriginalValue.m_dMinimum = updateValue.m_dMinimum;
                }
                if (!double.IsNaN(updateValue.m_dSmallChange)) {
                    OriginalValue.m_dSmallChange = updateValue.m_dSmallChange;
                }
				if (!double.IsNaN(updateValue.m_dLargeChange)) {
                    OriginalValue.m_dLargeChange = updateValue.m_dLargeChange;
                }
             	if (!SiSStringTemplates.IsIgnore(updateValue.m_sUnit)) {
                    OriginalValue.m_sUnit = updateValue.m_sUnit;
                }
                if (!double.IsNaN(updateValue.m_dValue)) {
                    OriginalValue.m_dValue = updateValue.m_dValue;
                }
                if (!updateValue.IsPrecisionIgnore()) {
                    OriginalValue.m_iPrecision = updateValue.m_iPrecision;
                }
                if (!double.IsNaN(updateValue.m_dTickFrequency)) {
                    OriginalValue.m_dTickFrequency = updateValue.m_dTickFrequency;
                }
                if (updateValue.m_eRangeManipulation != SiERangeManipulation.ManipulationRequiredUnknown) {
                    OriginalValue.m_eRangeManipulation = updateValue.m_eRangeManipulation;
                }
            }
        }

        /// <summary>
        /// The old and new values are passed for overriding classes; the event itself carries
        /// EventArgs.Empty. The handler is copied to a local first, so an unsubscribe between the
        /// null check and the call cannot lead to invoking null.
        /// </summary>
        protected virtual void OnCurrentValueChanged(double oldValue, double newValue)
        {
            var eventHandler = CurrentValueChanged;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnCurrentSliderStateChanged(SiESliderState oldValue, SiESliderState newValue)
        {
            var eventHandler = CurrentSliderStateChanged;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// These registrations have no changed or coerce callbacks, so changing Minimum, Maximum,
        /// SmallChange or Precision does not re-coerce CurrentValue in this class.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(0d));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(100d));
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register("SmallChange", typeof(double), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(0.1));
        public static readonly DependencyProperty TickFrequencyEnabledProperty = DependencyProperty.Register("TickFrequencyEnabled", typeof(bool), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(true));
        /// <summary>
        /// Only the key can set the value, and the key is private, so HasValueChanges,
        /// IsMinMaxGUIValidationActive and IsValueOutOfRange can be written only from inside this
        /// class.
        /// </summary>
        private static readonly DependencyPropertyKey HasValueChangesPropertyKey = DependencyProperty.RegisterReadOnly("HasValueChanges", typeof(bool), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty HasValueChangesProperty = HasValueChangesPropertyKey.DependencyProperty;
        private static readonly DependencyPropertyKey IsMinMaxGUIValidationActivePropertyKey = DependencyProperty.RegisterReadOnly("IsMinMaxGUIValidationActive", typeof(bool), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty IsMinMaxGUIValidationActiveProperty = IsMinMaxGUIValidationActivePropertyKey.DependencyProperty;
        private static readonly DependencyPropertyKey IsValueOutOfRangePropertyKey = DependencyProperty.RegisterReadOnly("IsValueOutOfRange", typeof(bool), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsValueOutOfRangeProperty = IsValueOutOfRangePropertyKey.DependencyProperty;
        public static readonly DependencyProperty IsValueForMinOrMaxSliderValidProperty = DependencyProperty.Register("IsValueForMinOrMaxSliderValid", typeof(bool), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty LargeChangeProperty = DependencyProperty.Register("LargeChange", typeof(double), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(1d));
        public static readonly DependencyProperty TickFrequencyProperty = DependencyProperty.Register("TickFrequency", typeof(double), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(0.001d));
        public static readonly DependencyProperty PrecisionProperty = DependencyProperty.Register("Precision", typeof(int), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(0));
        /// <summary>
        /// WPF runs CurrentValueCoerceValue on each write and then CurrentValuePropertyChanged if
        /// the effective value changed.
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty = DependencyProperty.Register("CurrentValue", typeof(double), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(50d, CurrentValuePropertyChanged, CurrentValueCoerceValue));
        public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(double), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(100d));
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty CurrentSliderStateProperty = DependencyProperty.Register("CurrentSliderState", typeof(SiESliderState), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(SiESliderState.Unknown, CurrentSliderStatePropertyChanged));
        public static readonly DependencyProperty IsKeyboardFocusedProperty = DependencyProperty.Register("IsKeyboardFocused", typeof(bool), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ValueOutOfRangeTooltipTextProperty = DependencyProperty.Register("ValueOutOfRangeTooltipText", typeof(string), typeof(SiCSliderViewModel), new FrameworkPropertyMetadata(null));

        #endregion

    }
}
