namespace VelleVan.Types
{
    /// <summary>
    /// Documents the namespace VelleVan.Types, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
