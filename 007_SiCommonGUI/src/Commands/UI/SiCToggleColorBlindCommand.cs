/*
 * Declares a command type that adds nothing to its base class and hands every constructor argument
 * straight to the base constructor.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Commands.UI
{
    public class SiCToggleColorBlindCommand : SiCCommandBase
    {
        public SiCToggleColorBlindCommand(string text, string name, System.Type ownerType, bool enabled, bool active)
            : base(text, name, ownerType, enabled, active)
        {
        }
    }

}
