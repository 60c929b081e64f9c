namespace VelleVan.Documentation
{
    /// <summary>
    /// Documents the namespace VelleVan.Documentation, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
