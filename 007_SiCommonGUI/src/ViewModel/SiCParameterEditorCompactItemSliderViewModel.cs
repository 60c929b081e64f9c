/*
 * Edits one numeric parameter through a slider and a text field, showing the core value in the
 * display unit configured for the parameter. Core values from OriginalValue are multiplied by
 * _unitConversionValue for display, and CurrentValueInCoreUnit divides them back. CurrentValue is
 * kept inside Minimum..Maximum and rounded to Precision; each change rewrites CurrentText and
 * raises ParameterCurrentValueChanged. Typed text is cut to Precision, stripped of the unit,
 * clamped and parsed back into CurrentValue. Dependency checks go to the compact parameters
 * manager only when a keyboard or mouse slider interaction ends.
 */
using System;
using System.Windows;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;

using FenraNo;
using FenraNo.Collection;
using FenraNo.CustomControls;
using FenraNo.Manager;
using System.Windows.Input;

namespace SiCommonGUI.ViewModel
{
  public class SiCParameterEditorCompactItemSliderViewModel : SiCParameterEditorCompactItemViewModel
  {
    /// <summary>
    /// Each change runs through CurrentValueCoerceValue first, so the stored value is already
    /// clamped and rounded when CurrentValuePropertyChanged sees it.
    /// </summary>
    public static readonly DependencyProperty CurrentValueProperty = DependencyProperty.Register("CurrentValue", typeof(double), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata((double)50, CurrentValuePropertyChanged, CurrentValueCoerceValue));

    public static readonly DependencyProperty PrecisionProperty = DependencyProperty.Register("Precision", typeof(int), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(0));

    public static readonly DependencyProperty TickFrequencyProperty = DependencyProperty.Register("TickFrequency", typeof(double), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(0.001));

    public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata((double)100));

    public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata((double)0));

    public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// Coercion trims and clamps the text before CurrentTextPropertyChanged parses it into
    /// CurrentValue.
    /// </summary>
    public static readonly DependencyProperty CurrentTextProperty = DependencyProperty.Register("CurrentText", typeof(string), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(null, CurrentTextPropertyChanged, CurrentTextCoerceValue));

    public static readonly DependencyProperty IsTextKeyboardFocusedProperty = DependencyProperty.Register("IsTextKeyboardFocused", typeof(bool), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(false, IsTextKeyboardFocusedPropertyChanged));

    public static readonly DependencyProperty IsKeyboardFocusedProperty = DependencyProperty.Register("IsKeyboardFocused", typeof(bool), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(false, IsKeyboardFocusedPropertyChanged));

    public static readonly DependencyProperty CurrentSliderStateProperty = DependencyProperty.Register("CurrentSliderState", typeof(FenraNo.CustomControls.SiESliderState), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(FenraNo.CustomControls.SiESliderState.NONE, CurrentSliderStatePropertyChanged));

    public static readonly DependencyProperty LockVisibilityProperty = DependencyProperty.Register("LockVisibility", typeof(Visibility), typeof(SiCParameterEditorCompactItemSliderViewModel), new FrameworkPropertyMetadata(Visibility.Collapsed));

    /// <summary>
    /// Multiplier from the core unit to the configured display unit; 1 when the units match or no
    /// conversion pair is known.
    /// </summary>
    private double _unitConversionValue = 1;

    /// <summary>
    /// Holds the slider state from before the latest change, so CurrentTextPropertyChanged can tell
    /// when an interaction has just finished.
    /// </summary>
    private FenraNo.SiESliderState _oldSliderState = FenraNo.SiESliderState.KEYBOARD_MOVE;
    /// <summary>
    /// Raised on every CurrentValue change outside IsUpdating, and again when a slider drag is
    /// released.
    /// </summary>
    public event EventHandler ParameterCurrentValueChanged;

    [System.ComponentModel.Browsable(false)]
    public double CurrentValue
    {
      get
      {
        return (double)GetValue(CurrentValueProperty);
      }

      set
      {
        SetValue(CurrentValueProperty, value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public int Precision
    {
      get
      {
        return (int)GetValue(PrecisionProperty);
      }

      private set
      {
        SetValue(PrecisionProperty, value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public double TickFrequency
    {
      get
      {
        return (double)GetValue(TickFrequencyProperty);
      }

      private set
      {
        SetValue(TickFrequencyProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Maximaler Wert für den Parameter")]
    public double Maximum
    {
      get
      {
        return (double)GetValue(MaximumProperty);
      }

      set
      {
        SetValue(MaximumProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Minimaler Wert für den Parameter")]
    public double Minimum
    {
      get
      {
        return (double)GetValue(MinimumProperty);
      }

      set
      {
        SetValue(MinimumProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Die Einheit für den Parameter")]
    public string Unit
    {
      get
      {
        return (string)GetValue(UnitProperty);
      }

      set
      {
        SetValue(UnitProperty, value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public string CurrentText
    {
      get
      {
        return (string)GetValue(CurrentTextProperty);
      }

      set
      {
        SetValue(CurrentTextProperty, value);
      }
    }    

    [System.ComponentModel.Browsable(false)]
    public bool IsTextKeyboardFocused
    {
      get
      {
        return (bool)GetValue(IsTextKeyboardFocusedProperty);
      }

      set
      {
        SetValue(IsTextKeyboardFocusedProperty, value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public bool IsKeyboardFocused
    {
      get
      {
        return (bool)GetValue(IsKeyboardFocusedProperty);
      }

      set
      {
        SetValue(IsKeyboardFocusedProperty, value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public FenraNo.CustomControls.SiESliderState CurrentSliderState
    {
      get
      {
        return (FenraNo.CustomControls.SiESliderState)GetValue(CurrentSliderStateProperty);
      }

      set
      {
        SetValue(CurrentSliderStateProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Steuert ob die Sichtbarkeit des Parameterlocks.")]
    public Visibility LockVisibility
    {
      get
      {
        return (Visibility)GetValue(LockVisibilityProperty);
      }

      set
      {
        SetValue(LockVisibilityProperty, value);
      }
    }

    /// <summary>
    /// The constructor adds the instance itself, so a binding to Items sees a list holding just
    /// this item.
    /// </summary>
    public SiCObservableCollection<SiCParameterEditorCompactItemSliderViewModel> Items { get; set; } = new SiCObservableCollection<SiCParameterEditorCompactItemSliderViewModel>();

    /// <summary>
    /// True while UpdateCurrentValue writes CurrentValue, so OnValueChanged does not mark the item
    /// current for a programmatic update.
    /// </summary>
    public bool IsUpdatingDependency { get; set; } = false;

    public SiCParameterEditorCompactItemSliderViewModel(SiSParameterValueCompactInfo originalValue) : base(originalValue)
    {
      Items.Add(this);
    }

    public void SendDependencyMessage()
    {
      SiCCompactParametersManager.Instance.SendDependencyCheckMessage(this);
    }

    /// <summary>
    /// Compares the exact scaled value, unlike UpdateIsValueChanged, which first rounds the
    /// original to Precision.
    /// </summary>
    public bool IsCurrentValueChanged()
    {
      return CurrentValue != OriginalValue.m_Value.m_dValue * _unitConversionValue;
    }

    /// <summary>
    /// Inverse of the display scaling; with a factor of 1000, a shown 2500 returns 2.5.
    /// </summary>
    public double CurrentValueInCoreUnit()
    {
      return CurrentValue / _unitConversionValue;
    }

    /// <summary>
    /// The unit factor is refreshed before the assignment, so the new value is scaled with the
    /// current configuration.
    /// </summary>
    public void UpdateCurrentValue(SiSParameterValueCompactInfo updateInfo)
    {
      if (updateInfo != null && updateInfo.m_Value != null)
      {
        IsUpdatingDependency = true;
        UpdateUnitConversionValue();
        CurrentValue = updateInfo.m_Value.m_dValue * _unitConversionValue;
        IsUpdatingDependency = false;
      }
    }


    /// <summary>
    /// The factor is recomputed from the configured unit on each call. For example, with core unit
    /// MM and display unit UM it becomes 1000, so 2.5 in the core shows as 2500.
    /// </summary>
    public void UpdateUnitConversionValue()
    {
      SiEParameterUnit newUnit =
        SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetUnit(ParameterID);

      // Reset first, so a unit pair with no case below keeps 1 and not a factor left from an
      // earlier configuration.
      _unitConversionValue = 1;
      if (newUnit != CoreUnit)
      {
        switch (newUnit)
        {
          case SiEParameterUnit.NM:
            switch (CoreUnit)
            {
              default:
                break;
              case SiEParameterUnit.UM:
                // The assignment runs only for recognised pairs; any other pair keeps the factor
                // 1.
                _unitConversionValue = 1000;
                break;
              case SiEParameterUnit.MM:
                _unitConversionValue = 1000000;
                break;
              case SiEParameterUnit.CM:
                _unitConversionValue = 10000000;
                break;
            }
            break;
          case SiEParameterUnit.UM:
            switch (CoreUnit)
            {
              default:
                break;
              case SiEParameterUnit.NM:
                _unitConversionValue = 0.001;
                break;
              case SiEParameterUnit.MM:
                _unitConversionValue = 1000;
                break;
              case SiEParameterUnit.CM:
                _unitConversionValue = 10000;
                break;
            }
            break;
          case SiEParameterUnit.MM:
            switch (CoreUnit)
            {
              default:
                break;
              case SiEParameterUnit.NM:
                _unitConversionValue = 0.000001;
                break;
              case SiEParameterUnit.UM:
                _unitConversionValue = 0.001;
                break;
              case SiEParameterUnit.CM:
                _unitConversionValue = 10;
                break;
            }
            break;
          case SiEParameterUnit.CM:
            switch (CoreUnit)
            {
              default:
                break;
              case SiEParameterUnit.NM:
                _unitConversionValue = 0.0000001;
                break;
              case SiEParameterUnit.UM:
                _unitConversionValue = 0.0001;
                break;
              case SiEParameterUnit.MM:
                _unitConversionValue = 0.1;
                break;
            }
            break;
          case SiEParameterUnit.DEG:
            if (CoreUnit == SiEParameterUnit.RAD)
            {
              _unitConversionValue = 57.29577951308232;
            }
            break;
          case SiEParameterUnit.RAD:
            if (CoreUnit == SiEParameterUnit.DEG)
            {
              _unitConversionValue = 0.017453292519943295;
            }
            break;
        }
      }
    }

    /// <summary>
    /// Units not listed here, RAD among them, fall through to default and get no unit text.
    /// </summary>
    private string GetUnitStringFromEnum(SiEParameterUnit unitEnum)
    {
      switch (unitEnum)
      {
        case SiEParameterUnit.CM:
          return "cm";
        case SiEParameterUnit.MM:
          return "mm";
        case SiEParameterUnit.UM:
          return "µm";
        case SiEParameterUnit.NM:
          return "nm";
        case SiEParameterUnit.CM2:
          return "cm²";
        case SiEParameterUnit.MM2:
          return "mm²";
        case SiEParameterUnit.UM2:
          return "µm²";
        case SiEParameterUnit.NM2:
          return "nm²";
        case SiEParameterUnit.CM3:
          return "cm³";
        case SiEParameterUnit.MM3:
          return "mm³";
        case SiEParameterUnit.UM3:
          return "µm³";
        case SiEParameterUnit.NM3:
          return "nm³";
        case SiEParameterUnit.DEG:
          return "°";
        case SiEParameterUnit.NONE:
        default:
          return string.Empty;
      }

    }

    /// <summary>
    /// Reads unit text, precision, lock visibility and tick spacing from the configuration for this
    /// ParameterID.
    /// </summary>
    private void UpdateParameterMembers()
    {
      Unit = GetUnitStringFromEnum(SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetUnit(ParameterID));

      Precision = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetPrecision(ParameterID);
      // SetCurrentValue leaves any binding on LockVisibility in place; this method only ever
      // switches it to Visible.
      if(SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetIsLockable(ParameterID, SiCCompactParametersManager.Instance.GetParameterGroup()))
        SetCurrentValue(LockVisibilityProperty, Visibility.Visible);
      TickFrequency = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetTickFrequency(ParameterID);
    }

    /// <summary>
    /// Returns to the last confirmed value and lock state, then asks the manager to recheck
    /// dependencies.
    /// </summary>
    public override void ResetValue()
    {
      CurrentValue = OriginalValue.m_Value.m_dValue * _unitConversionValue;

      if (OriginalValue.m_tsIsLocked.HasValue)
      {
        IsLocked = OriginalValue.m_tsIsLocked.Value;
      }

      SendDependencyMessage();
    }

    /// <summary>
    /// Writes the displayed value back in core units and the lock state, if the parameter has one,
    /// into OriginalValue. It then returns a copy made by SiCDeepCopyHelper, not OriginalValue
    /// itself. UpdateIsValueChanged then compares against the new original.
    /// </summary>
    public override SiSParameterValueCompactInfo ConfirmChange()
    {
      OriginalValue.m_Value.m_dValue = CurrentValueInCoreUnit();

      if (OriginalValue.m_tsIsLocked.HasValue)
      {
        OriginalValue.m_tsIsLocked = IsLocked;
      }

      var resultValue = SiCDeepCopyHelper.DeepCopy(OriginalValue);
      UpdateIsValueChanged();
      return resultValue;
    }

    /// <summary>
    /// Unlike ResetValue, no dependency message is sent here.
    /// </summary>
    public override void ResetToFactoryValue()
    {
      CurrentValue = OriginalValue.m_dFactorySettingsValue * _unitConversionValue;

      if (OriginalValue.m_tsIsLocked.HasValue)
      {
        IsLocked = OriginalValue.m_tsIsLocked.Value;
      }
    }

    /// <summary>
    /// The order matters: Precision and the unit factor must be set before Maximum and Minimum are
    /// rounded. Those bounds must be in place before CurrentValue is assigned, because its coercion
    /// clamps against them.
    /// </summary>
    protected override void OnUpdate(SiSParameterValueCompactInfo updateInfo)
    {
      base.OnUpdate(updateInfo);

      if (updateInfo != null && updateInfo.m_Value != null)
      {
        UpdateParameterMembers();
        UpdateUnitConversionValue();

        SiSRangeInfo valueInfo = updateInfo.m_Value;
        Maximum = Math.Round(valueInfo.m_dMaximum * _unitConversionValue, Precision, MidpointRounding.AwayFromZero);

        Minimum = Math.Round(valueInfo.m_dMinimum * _unitConversionValue, Precision, MidpointRounding.AwayFromZero);

        // The value goes through coercion, so it may come out clamped or rounded.
        CurrentValue = valueInfo.m_dValue * _unitConversionValue;
        CurrentText = CurrentValue.ToString();
      }
    }

    /// <summary>
    /// Keeps the text in step with the value. A user change marks the item current; changes during
    /// IsUpdating or IsUpdatingDependency do not.
    /// </summary>
    public override void OnValueChanged()
    {
      CurrentText = CurrentValue.ToString();

      if (!IsCurrent && !IsUpdating && !IsUpdatingDependency)
      {
        IsCurrent = true;
      }

      base.OnValueChanged();
    }

    /// <summary>
    /// The original is rounded the same way coercion rounds CurrentValue. For example, with
    /// Precision 1 a core 2.345 rounds to 2.3, and an unchanged CurrentValue of 2.3 counts as
    /// unchanged.
    /// </summary>
    protected override void UpdateIsValueChanged()
    {
      bool isLockChanged = false;

      if (OriginalValue.m_tsIsLocked.HasValue)
      {
        isLockChanged = IsLocked != OriginalValue.m_tsIsLocked.Value;
      }

      double roundedOriginalValue = Math.Round(OriginalValue.m_Value.m_dValue * _unitConversionValue, Precision, MidpointRounding.AwayFromZero);
      IsValueChanged = CurrentValue != roundedOriginalValue || isLockChanged;
    }

    /// <summary>
    /// A user change of IsLocked makes this item current, requests a focus switch and recomputes
    /// IsValueChanged. Outside configuration mode, locking also resets the value to the factory
    /// value and sends a dependency message.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);

      if (!IsUpdating && propertyName.Equals("IsLocked"))
      {
        IsCurrent = true;
        SetFocusSwitch = true;
        UpdateIsValueChanged();

        if (!SiCCompactParametersManager.Instance.IsInConfiguration && IsLocked)
        {
          CurrentValue = OriginalValue.m_dFactorySettingsValue * _unitConversionValue;
          SendDependencyMessage();
        }
      }
      else if (propertyName.Equals("IsCurrent") && IsCurrent && !IsTextKeyboardFocused && !SetFocusSwitch && !ParentPreset.IsEditing)
      {
        SetFocusSwitch = true;
      }
    }

    /// <summary>
    /// With the text box focused, only a focus switch is requested. Otherwise keyboard focus moves
    /// down, and the slider item behind the newly focused element is marked current.
    /// </summary>
    public void ExecuteTab()
    {
      if (IsTextKeyboardFocused)
      {
        SetFocusSwitch = true;
        return;
      }

      if (SiCKeyboardManager.ExecuteTab(FocusNavigationDirection.Down))
      {
        FrameworkElement focusedElement = Keyboard.FocusedElement as FrameworkElement;

        if (focusedElement != null)
        {
          SiCParameterEditorCompactItemSliderViewModel focusedItem = focusedElement.DataContext as SiCParameterEditorCompactItemSliderViewModel;

          if (focusedItem != null)
          {
            focusedItem.IsCurrent = true;
          }
        }
      }
    }

    #region Events

    /// <summary>
    /// ParameterCurrentValueChanged is held back during IsUpdating, so bulk updates don't raise it
    /// for each parameter.
    /// </summary>
    private static void CurrentValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCParameterEditorCompactItemSliderViewModel control = sender as SiCParameterEditorCompactItemSliderViewModel;

      if (control != null && args.NewValue != null)
      {
        control.OnValueChanged();
      }

      if (!control.IsUpdating)
      {
        control.ParameterCurrentValueChanged?.Invoke(control, new EventArgs());
      }
    }

    /// <summary>
    /// Out-of-range input is replaced by the bound itself, without rounding; in-range input is
    /// rounded away from zero. With bounds 0..100 and Precision 0, 150 becomes 100 and 2.5 becomes
    /// 3.
    /// </summary>
    private static object CurrentValueCoerceValue(DependencyObject sender, object baseValue)
    {
      object controlValue = baseValue;
      SiCParameterEditorCompactItemSliderViewModel control = sender as SiCParameterEditorCompactItemSliderViewModel;
    
      if (baseValue is double)
      {
        /**
        * Verarbeitung wenn der Wert vom Typ double ist
        **/    
        if ((double)baseValue < control.Minimum)
        {
          controlValue = control.Minimum;
        }
        else if((double)baseValue > control.Maximum)
        {
          controlValue = control.Maximum;
        }
        else
        {
          controlValue = Math.Round((double)baseValue, control.Precision, MidpointRounding.AwayFromZero);
        }
      }

      return controlValue;
    }

    /// <summary>
    /// Turns edited text back into CurrentValue. When OnValueChanged writes the same value back as
    /// text, the resulting assignment stores an equal value, so WPF raises no further change and
    /// the round trip ends.
    /// </summary>
    private static void CurrentTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var control = sender as SiCParameterEditorCompactItemSliderViewModel;
      double oldVal = double.NaN;
      double newVal = double.NaN;
      bool newHasValue = false;
      bool oldHasValue = false;
      string oldValString;
      string newValString;

      if (args.NewValue != null)
      {
        newValString = args.NewValue.ToString();
        int unitIndex = newValString.IndexOf(control.Unit);
        if (unitIndex > 0)
        {
          newValString = newValString.Remove(unitIndex);
          newValString = newValString.Trim();
        }

        newHasValue = double.TryParse(newValString, out newVal);
      }

      if (args.OldValue != null)
      {
        oldValString = args.OldValue.ToString();
        int unitIndex = oldValString.IndexOf(control.Unit);
        if (unitIndex >= 0)
        {
          oldValString = oldValString.Remove(unitIndex);
          oldValString = oldValString.Trim();
        }

        oldHasValue = double.TryParse(oldValString, out oldVal);
      }

      // Example: old text "12.5", user deletes the 5 leaving "12.". That parses as whole 12 but
      // still holds a separator, so CurrentValue is left alone and the user can keep typing
      // decimals.
      if (newHasValue && !double.IsNaN(newVal))
      {
        if (oldHasValue && oldVal != double.NaN && oldVal != Math.Floor(oldVal) && newVal == Math.Floor(newVal))
        {
          if (args.NewValue.ToString().Contains(",") || args.NewValue.ToString().Contains("."))
          {
            return;
          }
        }

        // Goes through CurrentValueCoerceValue, so typed values outside the range are clamped
        // here.
        control.CurrentValue = newVal;

        if (control != null)
        {
          // A dependency check is only sent when a keyboard move has settled back to NONE, or when
          // a mouse drag has reached ON_RELEASE, not for each intermediate step.
          if ((control._oldSliderState == FenraNo.SiESliderState.KEYBOARD_MOVE && control.CurrentSliderState == FenraNo.CustomControls.SiESliderState.NONE) || (control._oldSliderState == FenraNo.SiESliderState.MOUSE_MOVE && control.CurrentSliderState == FenraNo.CustomControls.SiESliderState.ON_RELEASE))
          {
            if (!control.IsUpdating && control.IsDependant)
            {
              control.SendDependencyMessage();
            }
          }
        }
      }
    }

    /// <summary>
    /// Cuts the decimals to Precision by truncation, not rounding. Precision 1 turns "12.345" into
    /// "12.3", and Precision 0 turns "12.7" into "12". A trailing unit is removed, with one more
    /// character when the text contains a space. Parsed values are clamped and returned as doubles.
    /// </summary>
    private static object CurrentTextCoerceValue(DependencyObject sender, object baseValue)
    {
      object controlValue = baseValue;
      SiCParameterEditorCompactItemSliderViewModel control = sender as SiCParameterEditorCompactItemSliderViewModel;

      if (baseValue is string)
      {
        string separator = string.Empty;
        int pointIndex;
        string baseString = baseValue.ToString();
        bool pricisionHasPassed;
        double parsePricision;

        if (baseString.Contains(","))
        {
          separator = ",";
        }
        else if (baseString.Contains("."))
        {
          separator = ".";
        }

        if (!string.IsNullOrEmpty(separator))
        {
          pointIndex = baseString.IndexOf(separator);

          if (control.Precision == 0)
          {
            controlValue = baseString.Substring(0, pointIndex);
          }
          else if (pointIndex + control.Precision + 1 <= baseString.Length)
          {
            baseString = baseString.Substring(0, pointIndex + control.Precision + 1);
            pricisionHasPassed = double.TryParse(baseString, out parsePricision);
            if (pricisionHasPassed)
            {
              controlValue = baseString;
            }
          }
        }

        if (controlValue.ToString().Contains(control.Unit))
        {
          int unitIndex = controlValue.ToString().Contains(" ") ? 1 : 0;
          controlValue = controlValue.ToString().Substring(0, controlValue.ToString().Length - (control.Unit.Length + unitIndex));
        }

        double testDoubleParse;
        bool isParsable = double.TryParse(controlValue.ToString(), out testDoubleParse);
        
        if (isParsable)
        {
          // Bounds setzen
          if (Convert.ToDouble(controlValue) < control.Minimum)
          {
            controlValue = control.Minimum;
          }
          else if (Convert.ToDouble(controlValue) > control.Maximum)
          {
            controlValue = control.Maximum;
          }        
        }
        else
        {
          // ungültig --> set base value
          controlValue = baseValue;
        }

        // Empty text falls back to Minimum, as text.
        if (string.IsNullOrEmpty(controlValue.ToString()))
        {
          controlValue = control.Minimum.ToString();
        }
      }

      // In the SIOS style the unit is appended, so the stored text becomes, for example, "12 mm".
      if (SiCThemeSettings.CurrentControlStyle == EControlStyle.SIOS)
      {
          if (!controlValue.ToString().Contains(control.Unit))
          {
            controlValue = string.Format("{0} {1}", controlValue, control.Unit);
        }
      }

      return controlValue;
    }

    /// <summary>
    /// On losing text focus, a parsed value outside the range is replaced by the nearer bound; on
    /// gaining focus the item becomes current.
    /// </summary>
    private static void IsTextKeyboardFocusedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCParameterEditorCompactItemSliderViewModel control = sender as SiCParameterEditorCompactItemSliderViewModel;

      if (args.NewValue != null)
      {
        if (!(bool)args.NewValue)
        {
          double isNumeric;

          // Is the input a number?
          if (control.CurrentText != null && double.TryParse(control.CurrentText.ToString(), out isNumeric))
          {
            if (isNumeric < control.Minimum)
            {
              control.CurrentText = control.Minimum.ToString();
              return;
            }
            else if (isNumeric > control.Maximum)
            {
              control.CurrentText = control.Maximum.ToString();
              return;
            }
          }
        }
        else
        {
          control.IsCurrent = true;
        }
      }
    }

    private static void IsKeyboardFocusedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCParameterEditorCompactItemSliderViewModel control = sender as SiCParameterEditorCompactItemSliderViewModel;

      if (args.NewValue != null)
      {
        if ((bool)args.NewValue)
        {
          control.IsCurrent = true;
        }
      }
    }

    /// <summary>
    /// Records the previous state for CurrentTextPropertyChanged. A release that follows real
    /// slider activity, not one from the NONE state, sends a dependency message for dependant items
    /// and raises ParameterCurrentValueChanged.
    /// </summary>
    private static void CurrentSliderStatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCParameterEditorCompactItemSliderViewModel control = sender as SiCParameterEditorCompactItemSliderViewModel;

      if (control != null)
      {
        control._oldSliderState = (FenraNo.SiESliderState)args.OldValue;

        if (control.CurrentSliderState == FenraNo.CustomControls.SiESliderState.ON_RELEASE && (FenraNo.SiESliderState)args.OldValue != FenraNo.SiESliderState.NONE && !control.IsUpdating)
        {
          if (control.IsDependant)
          {
            control.SendDependencyMessage();
          }

          control.ParameterCurrentValueChanged?.Invoke(control, new EventArgs());
        }

      }
    
    }

    #endregion
  }
}
