// Stands in for the SiServiceAgent library. The program imports SiServiceAgent and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiServiceAgent
{
  internal static class NamespaceDoc { }
}
