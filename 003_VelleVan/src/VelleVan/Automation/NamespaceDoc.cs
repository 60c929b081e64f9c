namespace VelleVan.Automation
{
    /// <summary>
    /// Documents the namespace VelleVan.Automation, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
