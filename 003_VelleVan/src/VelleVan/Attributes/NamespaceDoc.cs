namespace VelleVan.Attributes
{
    /// <summary>
    /// Documents the namespace VelleVan.Attributes, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
