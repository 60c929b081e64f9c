// Stands in for the SiErrorLogDoIt library. The program imports SiErrorLogDoIt and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiErrorLogDoIt
{
  internal static class NamespaceDoc { }
}
