namespace VelleVan.Helper
{
    /// <summary>
    /// Documents the namespace VelleVan.Helper, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
