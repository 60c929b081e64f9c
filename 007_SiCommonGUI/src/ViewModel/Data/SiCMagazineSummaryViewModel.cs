/*
 * Gives the abstract magazine summary view model a public constructor that runs the virtual
 * Initialize hook once base construction is done.
 */
namespace SiCommonGUI.ViewModel.Data;

public class SiCMagazineSummaryViewModel : _SiCMagazineSummaryViewModel
{
    #region Constructors ------------------------------------------------------
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public SiCMagazineSummaryViewModel ()
	{
        Initialize ();
	}
	#endregion ----------------------------------------------------------------
}
