namespace VelleVan.Flags
{
    /// <summary>
    /// Documents the namespace VelleVan.Flags, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
