/*
 * Base view model for one entry in the compact parameter editor. It keeps the original parameter
 * value, a translated header and a sorting index taken from the configuration. Setting IsCurrent
 * to true asks the compact parameters manager to apply its animated control style. Changes of
 * IsValueChanged raise ParameterChanged. Subclasses override the reset, confirm and
 * UpdateIsValueChanged hooks; OnValueChanged drives the last one.
 */
using System;

using System.Windows;

using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel
{
  public class SiCParameterEditorCompactItemViewModel : SiCParameterValueCompactInfoViewModel
  {
    /// <summary>
    /// The change callback forwards each flip of this flag as ParameterChanged.
    /// </summary>
    public static readonly DependencyProperty IsValueChangedProperty = DependencyProperty.Register("IsValueChanged", typeof(bool), typeof(SiCParameterEditorCompactItemViewModel), new FrameworkPropertyMetadata(false, IsValueChangedPropertyChanged));

    public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(SiCParameterEditorCompactItemViewModel), new FrameworkPropertyMetadata(string.Empty));

    public event EventHandler ParameterChanged;

    #region Properties

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Gibt zurück ob der Wert geändert wurde.")]
    public bool IsValueChanged
    {
      get
      {
        return (bool)GetValue(IsValueChangedProperty);
      }

      set
      {
        SetValue(IsValueChangedProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Evvovik")]
    [System.ComponentModel.Description("Titel des Parameters")]
    public string Header
    {
      get
      {
        return (string)GetValue(HeaderProperty);
      }

      set
      {
        SetValue(HeaderProperty, value);
      }
    }

    private bool _isCurrent = false;
    /// <summary>
    /// Only a real change notifies; setting the same value again neither restyles nor raises
    /// "IsCurrent".
    /// </summary>
    public override bool IsCurrent
    {
      get
      {
        return _isCurrent;
      }
      set
      {
        if (_isCurrent != value)
        {
          _isCurrent = value;

          if (_isCurrent)
          {
            SiCCompactParametersManager.Instance.SetAnimatedControlStyle(this);
          }

          OnPropertyChanged("IsCurrent");
        }
      }
    }

    public int SortingIndex { get; set; }

    public SiCParameterPresetCompactViewModel ParentPreset { get; set; }
    #endregion

    /// <summary>
    /// The header is looked up under the key "IDS_" followed by ParameterID, with an empty string
    /// as the fallback argument.
    /// </summary>
    public SiCParameterEditorCompactItemViewModel(SiSParameterValueCompactInfo originalValue)
    {
      OriginalValue = originalValue;
      Header = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", ParameterID), "");
      SortingIndex = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetSortingIndex(ParameterID);
    }

    public virtual void ResetValue() { }

    protected virtual void UpdateProperties() { }

    /// <summary>
    /// Base version returns null; subclasses return the confirmed value.
    /// </summary>
    public virtual SiSParameterValueCompactInfo ConfirmChange()
    {
      return null;
    }

    public virtual void ResetToFactoryValue() { }

    #region Events

    private static void IsValueChangedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCParameterEditorCompactItemViewModel control = sender as SiCParameterEditorCompactItemViewModel;

      if (control != null)
      {
        control.ParameterChanged?.Invoke(control, EventArgs.Empty);
      }
    }

    #endregion

    public virtual void OnValueChanged()
    {
      UpdateIsValueChanged();
    }

    protected virtual void UpdateIsValueChanged()
    {

    }
  }
}
