/*
 * Command type whose primary constructor hands all five arguments unchanged to SiCCommandBase,
 * adding no members.
 */
namespace SiCommonGUI.Commands.UI;

using VelleVan.Consts;
using System;

public class SiCMinimizeCommand(string text, string name, Type ownerType, bool enabled, bool active) : SiCCommandBase(text, name, ownerType, enabled, active)
{
}
