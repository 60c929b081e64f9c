/*
 * Command type that passes its five constructor arguments straight to SiCCommandBase; all
 * behaviour comes from that base class.
 */
namespace SiCommonGUI.Commands.UI;
using VelleVan.Consts;
using System;

public class SiCToggleContentLayerCommand : SiCCommandBase
{
    public SiCToggleContentLayerCommand(string text, string name, Type ownerType, bool enabled, bool active) : base(text, name, ownerType, enabled, active)
    {
    }
}
