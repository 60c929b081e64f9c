namespace VelleVan.Consts {
  /// <summary>
  /// Defines CAI Visualization type.
  /// </summary>
  public enum ECAIVisualizationType {
    /// <summary>
    /// Default value.
    /// </summary>
    eCAI_VT_Default,
    /// <summary>
    /// Occlusal visualization.
    /// </summary>
    eCAI_VT_Occlusal,
    /// <summary>
    /// Oral visualization.
    /// </summary>
    eCAI_VT_Oral,
    /// <summary>
    /// Buccal visualization.
    /// </summary>
    eCAI_VT_Buccal,
    /// <summary>
    /// Stitching visualization.
    /// </summary>
    eCAI_VT_Stitching,
    /// <summary>
    /// Buccal bite visualization.
    /// </summary>
    eCAI_VT_BuccalBite,
    /// <summary>
    /// Number of visualization types.
    /// </summary>
    eCAI_VT_Count,
  }
}
