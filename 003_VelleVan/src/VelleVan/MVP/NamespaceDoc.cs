namespace VelleVan.MVP
{
    /// <summary>
    /// Documents the namespace VelleVan.MVP, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
