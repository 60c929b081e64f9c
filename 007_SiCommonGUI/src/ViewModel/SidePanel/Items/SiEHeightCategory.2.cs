namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Defines the height category of any <see cref="SiCSidePanelItemViewModel"/>.
    /// </summary>
    public enum SiEHeightCategory
    {
        /// <summary>
        /// Default value for a category that was never set. Treat it as not yet decided, not as a
        /// size.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Item is laid out without the usual margin.
        /// </summary>
        NoMargin = 1,
        /// <summary>
        /// The numeric values rise with the height, so categories can be compared by order from
        /// NoMargin up to Large.
        /// </summary>
        Small = 2,
        Medium = 3,
        /// <summary>
        /// Largest height category. Any value added above it should keep the ascending numbering.
        /// </summary>
        Large = 4
    }
}
