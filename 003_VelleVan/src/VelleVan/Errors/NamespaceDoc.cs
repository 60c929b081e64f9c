namespace VelleVan.Errors
{
    /// <summary>
    /// Documents the namespace VelleVan.Errors, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
