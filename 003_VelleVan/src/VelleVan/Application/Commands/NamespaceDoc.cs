namespace VelleVan.Application.Commands
{
    /// <summary>
    /// Documents the namespace VelleVan.Application.Commands, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
