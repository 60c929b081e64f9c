namespace VelleVan.Consts
{
    /// <summary>
    /// Determine jaw of ECloudElementInfo
    /// </summary>
    public enum SiEElementJaw
    {
        eEJ_Unknown = 0,
        /// <summary>
        /// Implicit values: Upper is 1, Lower is 2; reordering changes them.
        /// </summary>
        eEJ_Upper,
        eEJ_Lower
    }
}
