using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using VelleVan.Consts;
using FenraNo;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
  /// <summary>
  /// Button of a tool aid item that can act as toggle or radio button and, when CanSlide is set,
  /// carries a slide bar whose value changes are reported with SliderValueChanged.
  /// </summary>
  public class SiCSidePanelMultiButton : ToggleButton
  {
    public static readonly DependencyProperty IsRadioButtonProperty =
      DependencyProperty.Register("IsRadioButton", typeof(bool), typeof(SiCSidePanelMultiButton), new PropertyMetadata(false));

    public static readonly DependencyProperty CanSlideProperty =
      DependencyProperty.Register("CanSlide", typeof(bool), typeof(SiCSidePanelMultiButton), new PropertyMetadata(false));

    public static readonly DependencyProperty SliderValueProperty =
      DependencyProperty.Register("SliderValue", typeof(double), typeof(SiCSidePanelMultiButton), new PropertyMetadata(0.0, OnSliderValueChanged));

    private SiSRangeInfo rangeInfo;
    private bool isSettingUp;

    /// <summary>
    /// Raised before the button toggles, with the new state; a handler that sets Handled keeps
    /// the current state.
    /// </summary>
    public event EventHandler<SiCHandledEventArgs<bool>> PreviewToggle;

    /// <summary>
    /// Raised when the user moves the slide bar, with the range holding the new value.
    /// </summary>
    public event EventHandler<SiSRangeInfoEventArgs> SliderValueChanged;

    public bool IsRadioButton
    {
      get { return (bool)GetValue(IsRadioButtonProperty); }
      set { SetValue(IsRadioButtonProperty, value); }
    }

    public bool CanSlide
    {
      get { return (bool)GetValue(CanSlideProperty); }
      set { SetValue(CanSlideProperty, value); }
    }

    public double SliderValue
    {
      get { return (double)GetValue(SliderValueProperty); }
      set { SetValue(SliderValueProperty, value); }
    }

    /// <summary>
    /// The range of the slide bar; null leaves it as it is. Setting it raises no SliderValueChanged.
    /// </summary>
    public void SetupSlideBar(SiSRangeInfo range)
    {
      if (range == null)
        return;

      rangeInfo = range;
      isSettingUp = true;
      SliderValue = range.m_dValue;
      isSettingUp = false;
    }

    /// <summary>
    /// A radio button that is checked stays checked when clicked again.
    /// </summary>
    protected override void OnToggle()
    {
      bool newState = IsRadioButton ? true : IsChecked != true;
      var args = new SiCHandledEventArgs<bool>(newState);
      PreviewToggle?.Invoke(this, args);
      if (!args.Handled)
        IsChecked = newState;
    }

    private static void OnSliderValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var button = (SiCSidePanelMultiButton)d;
      if (button.isSettingUp || button.rangeInfo == null)
        return;

      button.rangeInfo.m_dValue = (double)e.NewValue;
      button.SliderValueChanged?.Invoke(button, new SiSRangeInfoEventArgs(button.rangeInfo));
    }
  }
}
