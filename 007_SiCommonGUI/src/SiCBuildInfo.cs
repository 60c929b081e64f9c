namespace SiCommonGUI
{
    /// <summary>
    /// What the running build is; the application sets it at its start.
    /// </summary>
    public static class SiCBuildInfo
    {
        /// <summary>
        /// Whether the running build is a development version.
        /// </summary>
        public static bool IsDevelopmentVersion { get; set; }
    }
}
