namespace SiConfiguration.Factory
{
    /// <summary>
    /// Documents the namespace SiConfiguration.Factory, which the GUI imports.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
