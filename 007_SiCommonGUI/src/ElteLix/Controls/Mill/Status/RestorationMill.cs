namespace SiCommonGUI.Controls.Mill.Status
{
  /// <summary>
  /// Class which is used for generate list of restorations.
  /// </summary>
  public class RestorationMill
  {
    /// <summary>
    /// Gets or sets the restoration ID.
    /// </summary>
    /// <value>The restoration ID.</value>
    public string RestorationID { get; set; }

    /// <summary>
    /// Gets or sets the serial number.
    /// </summary>
    /// <value>The serial number.</value>
    public uint SerialNumber { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RestorationMill" /> class.
    /// </summary>
    /// <param name="restorationID">The restoration ID.</param>
    /// <param name="serial">The serial number.</param>
    public RestorationMill(string restorationID, uint serial)
    {
      // Both values are stored as given, with no check, so a null or empty restoration ID passes
      // through unchanged to whoever reads it.
      RestorationID = restorationID;
      SerialNumber = serial;
    }
  }
}
