namespace VelleVan.Messages.Action
{
    /// <summary>
    /// Documents the namespace VelleVan.Messages.Action, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
