namespace VelleVan.Connectivity
{
    /// <summary>
    /// Documents the namespace VelleVan.Connectivity, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
