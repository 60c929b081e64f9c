/*
 * Defines a command class with no members of its own; its only constructor passes the text, name,
 * owner type, enabled and active arguments unchanged to SiCCommandBase.
 */
using SiCommonPortalInterface.Localization;
using System;
using VelleVan.Resources;
using SiCommonPortalInterface.Localization.Portal;
using Evvovik.Survey.Data.Model.Common.Constants;
using FenraNo.ExtendedControls;
using System.Windows;

namespace SiCommonGUI.Commands.UI;

public class SiCToggleColorSchemeCommand : SiCCommandBase {
	public SiCToggleColorSchemeCommand(string text, string name, Type ownerType, bool enabled, bool active) : base(text, name, ownerType, enabled, active) {
	}
}
