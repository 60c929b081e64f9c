namespace VelleVan.Consts.EnumConstants
{
    /// <summary>
    /// Documents the namespace VelleVan.Consts.EnumConstants, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
