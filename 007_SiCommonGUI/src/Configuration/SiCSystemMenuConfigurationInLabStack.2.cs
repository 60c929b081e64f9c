/*
 * Gives InLabStack a system menu by setting HasSystemMenu to true.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCSystemMenuConfigurationInLabStack : SiCSystemMenuConfigurationDefault
    {
        public override bool HasSystemMenu => true;
    }
}
