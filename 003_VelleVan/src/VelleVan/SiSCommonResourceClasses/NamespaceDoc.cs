namespace VelleVan.SiSCommonResourceClasses
{
    /// <summary>
    /// Documents the namespace VelleVan.SiSCommonResourceClasses, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
