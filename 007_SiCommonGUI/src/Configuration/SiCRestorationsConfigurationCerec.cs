/*
 * Turns on milling progress shown on the parent restoration; other restoration settings stay
 * default.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCRestorationsConfigurationCerec : SiCRestorationsConfigurationDefault
    {
        public override bool ShowMillingProgessOnParentResotration => true;
    }
}
