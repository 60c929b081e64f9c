// Stands in for the BackDragonTools library. The program imports BackDragonTools and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace BackDragonTools
{
  internal static class NamespaceDoc { }
}
