namespace VelleVan.Resources
{
    /// <summary>
    /// Documents the namespace VelleVan.Resources, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
