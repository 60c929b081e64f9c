using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.ViewModel.Data;

/// <summary>
/// Legend item view model that also holds a WPF dependency property, which lives in the
/// DependencyObject store rather than in the generated fields.
/// </summary>
public class SiCLegendItemInfoViewModel : _SiCLegendItemInfoViewModel
{
    #region Constructors ------------------------------------------------------
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public SiCLegendItemInfoViewModel ()
	{
        Initialize ();
	}
	#endregion ----------------------------------------------------------------

	#region Dependency Properties ---------------------------------------------
    #region IsDisclosed dependency property
    /// <summary>
    /// Gets or sets whether to display a full legend or the legend group should be folded.
    /// </summary>
    [Browsable (true)]
    [Category("Evvovik")]
    [Description("Gibt an, ob die Legenden-Gruppe auf- oder zugeklappt sein soll.")]
    public bool IsDisclosed
    {
        // The value is read from the dependency property store. OnUpdate never writes it, so only
        // the UI or code changes it.
        get { return (bool)GetValue (IsDisclosedProperty); }
        set { SetValue (IsDisclosedProperty, value); }
    }

    /// <summary>
    /// Describes the IsDisclosed dependency property
    /// </summary>
    public static readonly DependencyProperty IsDisclosedProperty = DependencyProperty.Register ("IsDisclosed", typeof (bool), typeof (SiCLegendItemInfoViewModel), new FrameworkPropertyMetadata (true));
    #endregion IsDisclosed dependency property
    #endregion ----------------------------------------------------------------
}
