namespace FenraNo
{
    /// <summary>
    /// Holds the settings of the theme in use.
    /// </summary>
    public static class SiCThemeSettings
    {
        /// <summary>
        /// The control style of the theme in use.
        /// </summary>
        public static EControlStyle CurrentControlStyle { get; set; }

        /// <summary>
        /// The color scheme of the theme in use.
        /// </summary>
        public static EColorSchemes CurrentColorScheme { get; set; }
    }
}
