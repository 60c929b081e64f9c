namespace VelleVan.DTO
{
    /// <summary>
    /// Documents the namespace VelleVan.DTO, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
