/*
 * Dock-icon presenter settings for PrepCheck that turn on ForceIconToBeClickable; all other
 * settings are inherited.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCDockIconPresenterConfigurationPrepCheck : SiCDockIconPresenterConfigurationDefault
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
