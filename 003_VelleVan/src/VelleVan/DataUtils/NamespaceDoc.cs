namespace VelleVan.DataUtils
{
    /// <summary>
    /// Documents the namespace VelleVan.DataUtils, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
