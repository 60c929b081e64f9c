namespace VelleVan.Utils.VC_Command
{
    /// <summary>
    /// Documents the namespace VelleVan.Utils.VC_Command, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
