namespace VelleVan.Enum
{
    /// <summary>
    /// Documents the namespace VelleVan.Enum, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
