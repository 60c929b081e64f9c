namespace VelleVan.Events
{
    /// <summary>
    /// Documents the namespace VelleVan.Events, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
