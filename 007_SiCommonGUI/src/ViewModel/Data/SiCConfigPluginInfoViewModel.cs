/*
 * Concrete view model whose constructor runs the inherited Initialize hook once the base
 * constructor has finished.
 */
#region generated namespaces imports

#endregion

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCConfigPluginInfoViewModel : _SiCConfigPluginInfoViewModel
    {
        public SiCConfigPluginInfoViewModel() : base()
        {
            Initialize();
        }
    }
}
