/*
 * Gives the abstract feature point view model a public constructor that runs the virtual
 * Initialize hook, which the generated base leaves empty.
 */
namespace SiCommonGUI.ViewModel.Data;

public class SiCFeaturePointInfoViewModel : _SiCFeaturePointInfoViewModel
{
    #region Constructors ------------------------------------------------------
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public SiCFeaturePointInfoViewModel ()
	{
        Initialize ();
	}
	#endregion ----------------------------------------------------------------
}
