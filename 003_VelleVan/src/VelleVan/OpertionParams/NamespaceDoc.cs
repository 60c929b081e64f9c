namespace VelleVan.OpertionParams
{
    /// <summary>
    /// Documents the namespace VelleVan.OpertionParams, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
