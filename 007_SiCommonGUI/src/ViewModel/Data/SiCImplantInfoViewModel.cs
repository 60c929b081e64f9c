/*
 * Gives the abstract implant view model a public constructor that runs the virtual Initialize
 * hook, which the generated base leaves empty.
 */
namespace SiCommonGUI.ViewModel.Data;

public class SiCImplantInfoViewModel : _SiCImplantInfoViewModel
{
    #region Constructors ------------------------------------------------------
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public SiCImplantInfoViewModel ()
	{
        Initialize ();
	}
	#endregion ----------------------------------------------------------------
}
