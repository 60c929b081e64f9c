namespace VelleVan.Consts.PropNames
{
    /// <summary>
    /// Documents the namespace VelleVan.Consts.PropNames, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
