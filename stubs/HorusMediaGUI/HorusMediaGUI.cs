// Stands in for the HorusMediaGUI library. The program imports HorusMediaGUI.Controls.HistoryWindow and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace HorusMediaGUI.Controls.HistoryWindow
{
  internal static class NamespaceDoc { }
}
