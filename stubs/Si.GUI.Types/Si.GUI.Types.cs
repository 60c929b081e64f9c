// Stands in for the Si.GUI.Types library. The program imports Si.GUI.Types, si.GuiModel.Types and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace Si.GUI.Types
{
  internal static class NamespaceDoc { }
}

namespace si.GuiModel.Types
{
  internal static class NamespaceDoc { }
}
