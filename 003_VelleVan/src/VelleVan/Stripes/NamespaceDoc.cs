namespace VelleVan.Stripes
{
    /// <summary>
    /// Documents the namespace VelleVan.Stripes, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
