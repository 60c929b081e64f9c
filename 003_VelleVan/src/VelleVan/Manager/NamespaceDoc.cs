namespace VelleVan.Manager
{
    /// <summary>
    /// Documents the namespace VelleVan.Manager, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
