namespace ElteLix.ViewModel.SidePanel
{
    /// <summary>
    /// Documents the namespace ElteLix.ViewModel.SidePanel, which files of the GUI import; its
    /// classes are built from their SiCommonGUI copies (see the README).
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
