namespace VelleVan.Extensions
{
    /// <summary>
    /// Documents the namespace VelleVan.Extensions, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
