namespace VelleVan.Consts
{
    /// <summary>
    /// Registers or unregisters (adds or removes) an entry.
    /// </summary>
    public enum SiERegisterMode
    {
        Register,
        Unregister,
        Add,
        Remove
    }
}
