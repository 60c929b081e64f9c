namespace VelleVan.Interfaces
{
    /// <summary>
    /// Documents the namespace VelleVan.Interfaces, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
