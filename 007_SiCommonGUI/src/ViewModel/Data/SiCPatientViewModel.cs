/*
 * Patient view model: a partial abstract base declaring a first-name error field, plus a concrete
 * class whose constructor runs Initialize.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
public abstract partial class _SiCPatientViewModel
{
#region public - [Self] properties
	#region property FirstNameError
	private string _firstNameError;
	#endregion // property FirstNameError
#endregion // Self
#region Installation methods

#endregion // Installation methods
}

public class SiCPatientViewModel : _SiCPatientViewModel
{
    public SiCPatientViewModel()
    {
        Initialize();
    }
}

}
