/*
 * Gives the abstract implant connection type view model a public constructor that runs the virtual
 * Initialize hook, which the generated base leaves empty.
 */
namespace SiCommonGUI.ViewModel.Data;

public class SiCImplantConnectionTypeInfoViewModel : _SiCImplantConnectionTypeInfoViewModel
{
    #region Constructors ------------------------------------------------------
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public SiCImplantConnectionTypeInfoViewModel ()
	{
        Initialize ();
	}
	#endregion ----------------------------------------------------------------
}
