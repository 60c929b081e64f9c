namespace VelleVan.Workpiece
{
    /// <summary>
    /// Documents the namespace VelleVan.Workpiece, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
