// Stands in for the SiCerecAPI library. The program imports SiCerecAPI and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiCerecAPI
{
  internal static class NamespaceDoc { }
}
