namespace VelleVan.Mill
{
    /// <summary>
    /// Documents the namespace VelleVan.Mill, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
