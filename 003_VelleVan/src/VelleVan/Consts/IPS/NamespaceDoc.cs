namespace VelleVan.Consts.IPS
{
    /// <summary>
    /// Documents the namespace VelleVan.Consts.IPS, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
