namespace FenraNo.CustomControls.Shapes
{
    /// <summary>
    /// The side a connector of a separator points to.
    /// </summary>
    public enum SiEConnectorDirection
    {
        East
    }
}
