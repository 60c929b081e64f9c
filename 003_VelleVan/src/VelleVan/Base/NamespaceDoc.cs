namespace VelleVan.Base
{
    /// <summary>
    /// Documents the namespace VelleVan.Base, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
