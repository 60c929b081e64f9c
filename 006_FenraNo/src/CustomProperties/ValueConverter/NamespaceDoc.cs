namespace FenraNo.CustomProperties.ValueConverter
{
    /// <summary>
    /// The value converters of the custom properties. The files of the program import this
    /// namespace and call nothing from it yet; this class only makes the namespace exist.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
