namespace VelleVan.Attribute
{
    /// <summary>
    /// Documents the namespace VelleVan.Attribute, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
