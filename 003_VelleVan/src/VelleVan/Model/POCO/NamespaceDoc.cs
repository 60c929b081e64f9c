namespace VelleVan.Model.POCO
{
    /// <summary>
    /// Documents the namespace VelleVan.Model.POCO, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
