namespace VelleVan.Consts {
  /// <summary>
  /// Defines states considered on magazine checking cycle.
  /// </summary>
  public enum SiEMagazineState {
    /// <summary>
    /// Ignore check state.
    /// </summary>
    eMS_Ignore = -1,
    /// <summary>
    /// Magazine is locked.
    /// </summary>
    eMS_Locked = 0,
    /// <summary>
    /// Magazine is inserted.
    /// </summary>
    eMS_Inserted = 1,
    /// <summary>
    /// Magazine is available.
    /// </summary>
    eMS_Available = 2,
    /// <summary>
    /// No magazine installed.
    /// </summary>
    eMS_None = 3,
    /// <summary>
    /// The magazine state is not verified yet.
    /// </summary>
    eMS_Unchecked = 4,
    /// <summary>
    /// The magazine state is already checked.
    /// </summary>
    eMS_Checked = 5,
    /// <summary>
    /// Defines disconnected to chair state.
    /// </summary>
    eMS_Disconnected = 6
  }
}
