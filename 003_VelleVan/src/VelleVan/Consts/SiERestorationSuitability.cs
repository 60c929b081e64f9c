namespace VelleVan.Consts {
  /// <summary>
  /// Defines suitability state of the restoration
  /// </summary>
  public enum SiERestorationSuitability {
    /// <summary>
    /// Default member; value 0, so an unset field reads as unknown.
    /// </summary>
    eRS_Unknown,
    eRS_FullyQualified,
    eRS_Qualified,
    eRS_UnQualified,
  }
}
