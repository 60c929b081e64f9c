/*
 * Default dock icon presenter setting: icons are not forced to be clickable unless overridden.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;

namespace SiCommonGUI.Configuration
{
    public class SiCDockIconPresenterConfigurationDefault : SiIDockIconPresenterConfiguration
    {
        public virtual bool ForceIconToBeClickable { get { return false; } }
    }
}
