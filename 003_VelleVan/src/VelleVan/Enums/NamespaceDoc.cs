namespace VelleVan.Enums
{
    /// <summary>
    /// Documents the namespace VelleVan.Enums, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
