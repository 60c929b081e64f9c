/*
 * Default context bar settings: the next-with-label menu item functions contain only
 * siMenuItemFunctionGoToPrepCheck.
 */
using VelleVan.Consts;
using System.Collections.Generic;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// CommonGui config class for ContextBarControl
    /// </summary>
    public class SiCContextBarConfigurationDefault : SiIContextBarConfiguration
    {
        /// <summary>
        /// A new list is built on every read, so changes a caller makes to it are not kept.
        /// </summary>
        public virtual List<SiEMenuItemFunction> NextWithLabelMenuItemFunctions => new
            List<SiEMenuItemFunction>() { SiEMenuItemFunction.siMenuItemFunctionGoToPrepCheck };
    }
}
