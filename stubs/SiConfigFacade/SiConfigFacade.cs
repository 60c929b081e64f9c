// Stands in for the SiConfigFacade library. The program imports SiConfigFacade and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiConfigFacade
{
  internal static class NamespaceDoc { }
}
