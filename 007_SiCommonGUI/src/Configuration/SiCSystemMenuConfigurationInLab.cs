/*
 * System-menu settings for InLab that report a system menu as present.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCSystemMenuConfigurationInLab : SiCSystemMenuConfigurationDefault
    {
        public override bool HasSystemMenu
        {
            get
            { 
                return true;
            }
        }
    }
}
