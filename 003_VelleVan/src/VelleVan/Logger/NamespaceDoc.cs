namespace VelleVan.Logger
{
    /// <summary>
    /// Documents the namespace VelleVan.Logger, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
