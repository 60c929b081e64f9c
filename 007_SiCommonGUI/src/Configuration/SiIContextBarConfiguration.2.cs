using VelleVan.Consts;
using System.Collections.Generic;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Context bar configuration options
    /// </summary>
    public interface SiIContextBarConfiguration
    {
        /// <summary>
        /// Menu item functions with labels <see cref="SiMenuItem"/>
        /// </summary>
        List<SiEMenuItemFunction> NextWithLabelMenuItemFunctions { get; }
    }
}
