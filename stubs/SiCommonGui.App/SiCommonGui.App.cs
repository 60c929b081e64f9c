// Stands in for the SiCommonGui.App library. The program imports SiCommonGui.App.Common, SiCommonGui.App.Modules.Sidebar and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiCommonGui.App.Common
{
  internal static class NamespaceDoc { }
}

namespace SiCommonGui.App.Modules.Sidebar
{
  internal static class NamespaceDoc { }
}
