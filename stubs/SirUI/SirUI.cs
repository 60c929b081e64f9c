// Stands in for the SirUI library. The program imports SirUI.Commands and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SirUI.Commands
{
  internal static class NamespaceDoc { }
}
