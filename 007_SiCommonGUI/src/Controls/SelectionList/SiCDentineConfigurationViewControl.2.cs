/*
 * A WPF control whose SelectedView drives a derived ValueVisible flag: each change of SelectedView
 * sets ValueVisible to true only for IncisalEdge and false for every other view. The flag is
 * written with SetCurrentValue, which changes its effective value without replacing a binding set
 * on it. The static constructor points the default style key at this type, so the control's look
 * comes from a theme style keyed by the type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
  public class SiCDentineConfigurationViewControl : Control
  {
    /// <summary>
    /// SelectedView - Dependency Property
    /// </summary>
    public static readonly DependencyProperty SelectedViewProperty = DependencyProperty.Register("SelectedView",
        typeof(SiCDentineCoreControl.ViewSelection),
        typeof(SiCDentineConfigurationViewControl),
        new FrameworkPropertyMetadata(SiCDentineCoreControl.ViewSelection.LabialColor, SelectedViewChanged));

    /// <summary>
    /// Registered without metadata, so it defaults to false. That matches the LabialColor default
    /// of SelectedView, because the change callback does not run for a default value.
    /// </summary>
    public static readonly DependencyProperty ValueVisibleProperty = DependencyProperty.Register("ValueVisible",
        typeof(bool),
        typeof(SiCDentineConfigurationViewControl));

    static SiCDentineConfigurationViewControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDentineConfigurationViewControl),
          new FrameworkPropertyMetadata(typeof(SiCDentineConfigurationViewControl)));
    }

    /// <summary>
    /// Selected View
    /// </summary>
    public SiCDentineCoreControl.ViewSelection SelectedView
    {
      get { return (SiCDentineCoreControl.ViewSelection)GetValue(SelectedViewProperty); }
      set { SetValue(SelectedViewProperty, value); }
    }

    private static void SelectedViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      SiCDentineConfigurationViewControl _ThisControl = d as SiCDentineConfigurationViewControl;

      if (((SiCDentineCoreControl.ViewSelection)e.NewValue).Equals(SiCDentineCoreControl.ViewSelection.IncisalEdge))
      {
        _ThisControl.SetCurrentValue(ValueVisibleProperty, true);
      }
      else
      {
        _ThisControl.SetCurrentValue(ValueVisibleProperty, false);
      }
    }

    public bool ValueVisible
    {
      get { return (bool)GetValue(ValueVisibleProperty); }
      set { SetValue(ValueVisibleProperty, value); }
    }



  }
}
