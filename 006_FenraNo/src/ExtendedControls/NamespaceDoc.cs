namespace FenraNo.ExtendedControls
{
    /// <summary>
    /// Extended standard controls. The files of the program import this namespace and call nothing
    /// from it yet; this class only makes the namespace exist.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
