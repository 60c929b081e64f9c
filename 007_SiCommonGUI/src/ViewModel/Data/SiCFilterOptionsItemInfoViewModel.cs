/*
 * Gives the abstract filter option view model a public constructor that runs the virtual
 * Initialize hook, which the generated base leaves empty.
 */
namespace SiCommonGUI.ViewModel.Data;

public class SiCFilterOptionsItemInfoViewModel : _SiCFilterOptionsItemInfoViewModel
{
    #region Constructors ------------------------------------------------------
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public SiCFilterOptionsItemInfoViewModel ()
	{
        Initialize ();
	}
	#endregion ----------------------------------------------------------------
}
