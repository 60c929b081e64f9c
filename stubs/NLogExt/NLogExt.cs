// Stands in for the NLogExt library. The program imports NLogExt, Cell.NLogExt and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace NLogExt
{
  internal static class NamespaceDoc { }
}

namespace Cell.NLogExt
{
  internal static class NamespaceDoc { }
}
