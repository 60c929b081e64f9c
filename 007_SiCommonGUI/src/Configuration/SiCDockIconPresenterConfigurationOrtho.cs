/*
 * Dock-icon presenter settings for Ortho that turn on ForceIconToBeClickable; everything else is
 * inherited.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCDockIconPresenterConfigurationOrtho : SiCDockIconPresenterConfigurationDefault
    {
        public override bool ForceIconToBeClickable
        {
            get
            {
                return true;
            }
        }
    }
}
