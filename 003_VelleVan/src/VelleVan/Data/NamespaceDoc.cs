namespace VelleVan.Data
{
    /// <summary>
    /// Documents the namespace VelleVan.Data, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
