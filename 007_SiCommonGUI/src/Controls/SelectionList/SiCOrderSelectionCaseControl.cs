/*
 * Defines a WPF items control that carries one boolean dependency property, plus a plain data
 * holder pairing a case identifier with upper and lower image sources and their GUID strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList
{
  public class SiCOrderSelectionCaseControl : ItemsControl
  {
      #region insufficientSpaceProperty
    /// <summary>
    /// Registered with a default of false and no change callback, so setting it only affects
    /// whatever binds to or triggers on it.
    /// </summary>
    public static readonly DependencyProperty InsufficentSpaceProperty =
          DependencyProperty.Register(nameof(InsufficentSpace), typeof(bool), typeof(SiCOrderSelectionCaseControl),
                                      new FrameworkPropertyMetadata(false));

    public bool InsufficentSpace
    {
      get => (bool)GetValue(InsufficentSpaceProperty);
      set => SetValue(InsufficentSpaceProperty, value);
    }
    #endregion

    static SiCOrderSelectionCaseControl()
    {
      // Makes WPF look up a default style keyed by this type rather than using the ItemsControl
      // style.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCOrderSelectionCaseControl), new FrameworkPropertyMetadata(typeof(SiCOrderSelectionCaseControl)));
    }

  }
  public class CaseThumbnails
  {
    public string CaseId{ get; set; }
    /// <summary>
    /// DefaultValue only informs designers and serializers; it does not initialise the property.
    /// </summary>
    [System.ComponentModel.DefaultValue(null)]
    public System.Windows.Media.ImageSource UpperJaw { get; set; }

    [System.ComponentModel.DefaultValue(null)]
    public string UpperJawGUID { get; set; }

    [System.ComponentModel.DefaultValue(null)]
    public System.Windows.Media.ImageSource LowerJaw { get; set; }

    [System.ComponentModel.DefaultValue(null)]
    public string LowerJawGUID { get; set; }
  }

}
