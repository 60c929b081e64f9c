namespace VelleVan.Common
{
    /// <summary>
    /// Documents the namespace VelleVan.Common, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
