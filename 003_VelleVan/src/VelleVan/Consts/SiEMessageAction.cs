namespace VelleVan.Consts
{
    /// <summary>
    /// Action a data message asks for; it travels as a 4-byte integer in the native records.
    /// </summary>
    public enum SiEMessageAction
    {
    }
}
