namespace VelleVan.Helpers
{
    /// <summary>
    /// Documents the namespace VelleVan.Helpers, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
