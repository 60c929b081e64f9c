namespace VelleVan.Defines
{
    /// <summary>
    /// Documents the namespace VelleVan.Defines, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
