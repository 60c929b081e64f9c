namespace VelleVan.Acquire
{
    /// <summary>
    /// Documents the namespace VelleVan.Acquire, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
