/*
 * Supplies the list of SiEMenuItemFunction values that the context bar treats specially.
 */
namespace SiCommonGUI.Configuration;
using VelleVan.Consts;
using System.Collections.Generic;

public interface SiIContextBarConfiguration
{
    List<SiEMenuItemFunction> NextWithLabelMenuItemFunctions { get; }
}
