namespace VelleVan.GMSIPC
{
    /// <summary>
    /// Documents the namespace VelleVan.GMSIPC, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
