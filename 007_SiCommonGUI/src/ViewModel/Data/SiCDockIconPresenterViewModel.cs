/*
 * Gives the abstract dock icon view model a public constructor that runs the virtual Initialize
 * hook, which the generated base leaves empty.
 */
namespace SiCommonGUI.ViewModel.Data;

public class SiCDockIconPresenterViewModel : _SiCDockIconPresenterViewModel
{
    #region Constructors ------------------------------------------------------
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public SiCDockIconPresenterViewModel ()
	{
        Initialize ();
	}
	#endregion ----------------------------------------------------------------
}
