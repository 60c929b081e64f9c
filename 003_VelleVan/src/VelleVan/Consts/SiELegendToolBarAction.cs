using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Action on Toolbar
    /// </summary>
    public enum SiELegendToolBarAction
    {
        /// <summary>
        /// ignore this info
        /// </summary>
        eLTBA_Ignore = 0,

        /// <summary>
        /// Refresh the Toolbar
        /// </summary>
        eLTBA_RefreshButton,

        /// <summary>
        /// select percentile item
        /// </summary>
        eLTBA_PercentileSelectedItem,
        ELEGEND_TOOLBAR_ITEM_SELECTION = eLTBA_PercentileSelectedItem,
        ELEGEND_TOOLBAR_REFRESH = eLTBA_RefreshButton
    }

}
