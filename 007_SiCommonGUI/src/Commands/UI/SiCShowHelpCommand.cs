namespace SiCommonGUI.Commands.UI;
using VelleVan.Consts;
using System;
/// <summary>
/// Kommando welches die Hilfe aufruft
/// </summary>
public class SiCShowHelpCommand : SiCCommandBase
{
    /// <summary>
    /// Passes all arguments unchanged to SiCCommandBase and adds no behaviour.
    /// </summary>
    public SiCShowHelpCommand(string text, string name, Type ownerType, bool enabled, bool active) : base(text, name, ownerType, enabled, active)
    {
    }

}
