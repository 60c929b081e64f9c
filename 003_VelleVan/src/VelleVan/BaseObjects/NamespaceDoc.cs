namespace VelleVan.BaseObjects
{
    /// <summary>
    /// Documents the namespace VelleVan.BaseObjects, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
