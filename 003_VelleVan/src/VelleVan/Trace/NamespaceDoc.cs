namespace VelleVan.Trace
{
    /// <summary>
    /// Documents the namespace VelleVan.Trace, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
