/*
 * Command type that forwards its five constructor arguments unchanged to SiCCommandBase without
 * adding behaviour.
 */
namespace SiCommonGUI.Commands.UI;
using VelleVan.Consts;
using System;

public class SiCNextCommand : SiCCommandBase
{
    public SiCNextCommand(string text, string name, Type ownerType, bool enabled, bool active) : base(text, name, ownerType, enabled, active)
    {
    }
}
